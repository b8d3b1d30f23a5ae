/*
 * Extracts the C identifier (letters, digits and underscore) under the caret on one line of a text
 * buffer, for use as a help keyword. The span arrives by value as a struct, so the caller's span
 * is unchanged. Any buffer failure or non-identifier position yields an empty string.
 */
using System;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.TextManager.Interop;

namespace Teltarex.Studio.Utilities
{
    public class VsLanguageContextProviderHelper
    {
        private static bool IsCLetterOrDigit(char c)
        {
            return Char.IsLetterOrDigit(c) || c == '_';
        }

        public static string GetHelpKeywordsWithoutSpan(IVsTextLines pBuffer, TextSpan selectionSpan, bool recurseLeft = false)
        {
            int lengthOfLine;

            if (pBuffer.GetLengthOfLine(selectionSpan.iStartLine, out lengthOfLine) != VSConstants.S_OK)
            {
                return string.Empty;
            }

            if (lengthOfLine <= 0)
            {
                return string.Empty;
            }

            // Clamps the caret into the line, so a position past the end reads the last character.
            if (selectionSpan.iStartIndex < 0)
            {
                selectionSpan.iStartIndex = 0;
            }

            if (selectionSpan.iStartIndex >= lengthOfLine)
            {
                selectionSpan.iStartIndex = lengthOfLine - 1;
            }

            selectionSpan.iEndIndex = selectionSpan.iStartIndex;

            string lineText;
            if (pBuffer.GetLineText(selectionSpan.iStartLine, 0, selectionSpan.iStartLine, lengthOfLine, out lineText) != VSConstants.S_OK)
            {
                return string.Empty;
            }

            // Here the caret sits just after a word, for example on ';' at index 9 of "x =
            // PORTB;". The index steps to 8, and with recurseLeft one retry scans left to 4 and
            // right to 8, giving "PORTB". The retry passes false, so it never moves further left.
            if (!IsCLetterOrDigit(lineText[selectionSpan.iStartIndex]))
            {
                selectionSpan.iStartIndex--;
                selectionSpan.iEndIndex--;

                if (recurseLeft)
                {
                    return GetHelpKeywordsWithoutSpan(pBuffer, selectionSpan, false);
                }

                return string.Empty;
            }

            // Widens the one-character span left and right while the characters remain identifier
            // characters. The end index is inclusive, hence the +1 in the Substring length.
            for (int i = selectionSpan.iStartIndex; i >= 0 && IsCLetterOrDigit(lineText[i]); i--)
            {
                selectionSpan.iStartIndex = i;
            }
            for (int i = selectionSpan.iEndIndex; i < lengthOfLine && IsCLetterOrDigit(lineText[i]); i++)
            {
                selectionSpan.iEndIndex = i;
            }

            if (selectionSpan.iStartIndex == selectionSpan.iEndIndex)
            {
                return lineText[selectionSpan.iStartIndex].ToString();
            }
            else if (selectionSpan.iStartIndex > selectionSpan.iEndIndex)
            {
                return string.Empty;
            }

            try
            {
                return lineText.Substring(selectionSpan.iStartIndex, selectionSpan.iEndIndex - selectionSpan.iStartIndex + 1);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        public static string GetHelpKeywordWithoutDevice(string keyword)
        {
            return string.Format("{0}", keyword);
        }
    }
}
