/*
 * Checks that the help-keyword lookup returns the identifier at a caret on one line of a mocked
 * text buffer, with and without stepping left from a non-identifier character.
 */
using Microsoft.VisualStudio.TextManager.Interop;
using Moq;
using Teltarex.Studio.Utilities;
using Xunit;

namespace Teltarex.Utilities.Tests.Studio
{
    public class VsLanguageContextProviderHelperTests
    {
        /// <summary>
        /// In "  PORTB = x;" index 7 is the space after PORTB, so only a left step finds PORTB;
        /// from '=' at index 8 nothing is found; caret 40, past the end of "DDRB |= PINB0", still
        /// gives the last word.
        /// </summary>
        [Theory]
        [InlineData("  PORTB = x;", 4, false, "PORTB")]
        [InlineData("  PORTB = x;", 10, false, "x")]
        [InlineData("DDRB |= PINB0", 40, false, "PINB0")]
        [InlineData("  PORTB = x;", 7, true, "PORTB")]
        [InlineData("  PORTB = x;", 7, false, "")]
        [InlineData("  PORTB = x;", 8, true, "")]
        [InlineData("", 0, false, "")]
        public void KeywordUnderTheCaret_IsTheIdentifierThere(string line, int caret, bool recurseLeft, string expected)
        {
            var buffer = new Mock<IVsTextLines>();
            int length = line.Length;
            buffer.Setup(b => b.GetLengthOfLine(3, out length)).Returns(0);
            buffer.Setup(b => b.GetLineText(3, 0, 3, line.Length, out line)).Returns(0);
            var span = new TextSpan { iStartLine = 3, iStartIndex = caret };

            Assert.Equal(expected, VsLanguageContextProviderHelper.GetHelpKeywordsWithoutSpan(buffer.Object, span, recurseLeft));
        }
    }
}
