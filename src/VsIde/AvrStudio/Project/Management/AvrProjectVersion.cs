/*
 * Holds a project version reduced to its major and minor parts, with value equality and ordering.
 * The constructor parses the text with System.Version and keeps only Major and Minor, so "7.0" and
 * "7.0.5" are equal. Equals, GetHashCode and the operators compare just these two numbers. The
 * ordering operators compare Major first and use Minor only when Major is equal.
 */
using System;


namespace Teltarex.VsIde.AvrStudio.Project.Management
{
    public class AvrProjectVersion
    {
        public AvrProjectVersion(string version)
        {
            // System.Version needs at least two parts and throws on null or badly formed text. A
            // lone "7" is rejected.
            var ver = new Version(version);
            this.Major = ver.Major;
            this.Minor = ver.Minor;
        }
        
        public int Major { get; private set; }
        public int Minor { get; private set; }
        
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;

            // Only an object of exactly the same runtime type can compare equal. A derived type
            // with the same numbers does not match.
            if (obj != null && GetType() == obj.GetType())
            {
                var instance = obj as AvrProjectVersion;
                return instance != null && (instance.Major == this.Major) && (instance.Minor == this.Minor);
            }

            return false;
        }

        public override int GetHashCode()
        {
            return this.Major.GetHashCode() ^ this.Minor.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("{0}.{1}", this.Major, this.Minor);
        }

        /// <summary>
        /// This is a System.Version, not an AvrProjectVersion. Comparing it with one of these
        /// objects means building one from the other's text.
        /// </summary>
        public static readonly Version LatestProjectVersion = new Version("7.0");

        #region Overloaded Operators
        public static bool operator ==(AvrProjectVersion obj1, AvrProjectVersion obj2)
        {
            // Two null references are equal. A non-null left side goes on to Equals, which returns
            // false for a null right side.
            if (ReferenceEquals(obj1, null))
                return ReferenceEquals(obj2, null);

            return obj1.Equals(obj2);
        }

        public static bool operator !=(AvrProjectVersion obj1, AvrProjectVersion obj2)
        {
            return !(obj1 == obj2);
        }

        public static bool operator >(AvrProjectVersion obj1, AvrProjectVersion obj2)
        {
            // For example, 7.1 > 6.9 is true because Major decides first, and 7.2 > 7.1 is true
            // because Minor decides when the Majors are equal. Both operands must be non-null.
            return (obj1.Major > obj2.Major) || (obj1.Major == obj2.Major && obj1.Minor > obj2.Minor);
        }

        public static bool operator <(AvrProjectVersion obj1, AvrProjectVersion obj2)
        {
            return (obj1.Major < obj2.Major) || (obj1.Major == obj2.Major && obj1.Minor < obj2.Minor);
        }

        public static bool operator <=(AvrProjectVersion obj1, AvrProjectVersion obj2)
        {
            // This reuses < and ==, so it has the same non-null precondition as the other
            // comparison operators.
            return (obj1 < obj2) || (obj1 == obj2);
        }

        public static bool operator >=(AvrProjectVersion obj1, AvrProjectVersion obj2)
        {
            return (obj1 > obj2) || (obj1 == obj2);
        }
        #endregion
    }
}
