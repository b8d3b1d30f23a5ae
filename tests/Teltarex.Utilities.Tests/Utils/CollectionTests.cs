/*
 * Checks the collection helpers: dictionary lookup with a fallback, a pass-through ForEach, a
 * multi-key dictionary, a most-recently-used list and the static reference-copy state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Teltarex.VsIde.AvrStudio.Utils;
using Teltarex.VsIde.AvrStudio.Utils.ExtendtedDataStructure;
using Xunit;

namespace Teltarex.Utilities.Tests.Utils
{
    public class CollectionTests
    {
        [Fact]
        public void GetValueOrDefault_GivesTheValueOrTheDefault()
        {
            var dictionary = new Dictionary<string, int> { { "a", 1 } };

            Assert.Equal(1, dictionary.GetValueOrDefault("a", 5));
            Assert.Equal(5, dictionary.GetValueOrDefault("b", 5));
        }

        [Fact]
        public void ForEach_RunsTheActionOnEachAndReturnsTheSource()
        {
            IEnumerable<int> source = new[] { 1, 2, 3 };
            var seen = new List<int>();

            // ForEach hands back the same sequence instance and calls the action once per element,
            // in order.
            Assert.Same(source, source.ForEach(seen.Add));
            Assert.Equal(source, seen);
        }

        /// <summary>
        /// Indexes each phrase under every word it contains, comparing keys without regard to case.
        /// </summary>
        private class WordIndex : DictionaryEx<string, string>
        {
            public WordIndex() : base(StringComparer.OrdinalIgnoreCase)
            {
            }

            // "-" stands for a null key.
            protected override IList<string> GetKeyForItem(string item)
            {
                // Splits on single spaces, so "pear -" yields the keys "pear" and null.
                return item.Split(' ').Select(word => word == "-" ? null : word).ToList();
            }
        }

        [Fact]
        public void DictionaryEx_ListsEachItemUnderEachOfItsKeys()
        {
            var index = new WordIndex();
            index.Add("red apple");
            index.Add("Red cherry");
            index.Add("pear -");

            // Both items are found under "RED" because the comparer ignores case, and they come
            // back in insertion order.
            Assert.Equal(new[] { "red apple", "Red cherry" }, index["RED"]);
            // The null key from "-" does not stop the item from being listed under its other word.
            Assert.Equal(new[] { "pear -" }, index["pear"]);
            Assert.True(index.Contains("cherry"));
            Assert.False(index.Contains("plum"));
            Assert.Throws<KeyNotFoundException>(() => index["plum"]);
            // A missing key throws KeyNotFoundException, and a null key throws
            // ArgumentNullException rather than returning empty.
            Assert.Throws<ArgumentNullException>(() => index[null]);
        }

        [Fact]
        public void MruList_PutsTheLatestFirstAndKeepsItsLength()
        {
            // With capacity 3, adding a, b, c, d pushes out "a", leaving d, c, b with the newest
            // first.
            var list = new MruList(3);
            foreach (var item in new[] { "a", "b", "c", "d" })
            {
                list.AddToList(item);
            }
            Assert.Equal(new[] { "d", "c", "b" }, list);

            // Re-adding "c", which is already present, moves it to the front without a duplicate,
            // so the length stays 3.
            list.AddToList("c");
            Assert.Equal(new[] { "c", "d", "b" }, list);
        }

        [Fact]
        public void ReferenceCopyState_IsValidWithNameAndPathUntilReset()
        {
            // ReferenceCopyState is static and shared by every test in the process; this test ends
            // with a reset so the state is not left behind.
            ReferenceCopyState.LibName = "libblink";
            Assert.False(ReferenceCopyState.IsValidCopyState());

            // The state becomes valid only once a path is set alongside the name.
            ReferenceCopyState.LibPath = "Debug/libblink.a";
            ReferenceCopyState.IsProjLib = true;
            Assert.True(ReferenceCopyState.IsValidCopyState());

            // Reset clears the name and the project-library flag as well as validity.
            ReferenceCopyState.ResetReferenceCopies();
            Assert.False(ReferenceCopyState.IsValidCopyState());
            Assert.Null(ReferenceCopyState.LibName);
            Assert.False(ReferenceCopyState.IsProjLib);
        }
    }
}
