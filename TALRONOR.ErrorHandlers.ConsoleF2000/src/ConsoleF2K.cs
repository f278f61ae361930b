/*
 * Draws a red-and-yellow bordered message box near the top right of the console. ShowMessage
 * derives a column from the text length and passes it to ShowWindow. ShowWindow wraps the text
 * through SplitText only when that column is negative, then draws the top border, one row per line
 * and the bottom border.
 */
namespace TALRONOR.ErrorHandlers.ConsoleF2000
{
    using System;
    using System.Collections.Generic;

    internal class ConsoleF2K
    {
        /// <summary>
        /// Cuts text into pieces of at most limit characters, breaking just after the last
        /// delimiter in each window, or hard at limit if there is none. On return, limit holds the
        /// longest piece's length: "abc def ghi" with 5 gives "abc ", "def ", "ghi" and limit 4.
        /// </summary>
        private string[] SplitText(string text, ref int limit)
        {
            string delimeter = " /\\+-.,:;";
            char[] delimArray = delimeter.ToCharArray();
            string[] arr;
            if (text.Length > limit)
            {
                int start = 0;
                List<string> ls = new List<string>();
                while (start + limit < text.Length)
                {
                    string tempStr = text.Substring(start, limit);
                    // The +1 keeps the delimiter at the end of the current piece, and a failed
                    // search (-1) becomes 0.
                    int ind = tempStr.LastIndexOfAny(delimArray) + 1;
                    if (ind == 0)
                    {
                        ind = limit;
                    }
                    ls.Add(tempStr.Substring(0, ind));
                    start += ind;
                }
                if (start < text.Length)
                {
                    ls.Add(text.Substring(start));
                }
                arr = new string[ls.Count];
                start = 0;
                limit = 0;
                foreach (string tempStr in ls)
                {
                    arr[start] = tempStr;
                    start++;
                    if (limit < tempStr.Length)
                    {
                        limit = tempStr.Length;
                    }
                }
            }
            else
            {
                arr = new string[1];
                arr[0] = text;
                limit = text.Length;
            }
            return arr;
        }

        public void WriteText(int x, int y, string text,
                              ConsoleColor bgColor, ConsoleColor txtColor)
        {
            // Negative coordinates are clamped to zero because setting a negative cursor position
            // throws.
            if (x < 0)
            {
                x = 0;
            }
            if (y < 0)
            {
                y = 0;
            }
            Console.CursorTop = y;
            Console.CursorLeft = x;
            Console.BackgroundColor = bgColor;
            Console.ForegroundColor = txtColor;
            Console.Write(text);
        }

        public void ShowWindow(int x, int y, string text)
        {
            
            string temp = "";
            int width = 78 - x;
            string[] textArr;
            // A negative x means the text could not fit on one line, so the box moves to column 40
            // and the text wraps to 38 columns.
            if (x < 0)
            {
                x = 40;
                width = 78 - x;
                textArr = SplitText(text, ref width);
            }
            else
            {
                textArr = new string[1];
                textArr[0] = text;
                width = text.Length;
            }
            if (y < 0)
            {
                y = 0;
            }
            
            Console.CursorLeft = x;
            Console.CursorTop = y;
            Console.BackgroundColor = ConsoleColor.Red;
            Console.ForegroundColor = ConsoleColor.Yellow;
            Console.Write("┌");
            // Padding an empty string yields width dashes, matching the width of the content rows.
            Console.Write(temp.PadLeft(width, '─'));
            Console.Write("┐");
            foreach (string textVal in textArr)
            {
                Console.CursorTop = y + 1;
                Console.CursorLeft = x;
                Console.Write("│");
                Console.Write(textVal.PadRight(width, ' '));
                Console.Write("│");
                y++;

            }
            Console.CursorTop = y + 1;
            Console.CursorLeft = x;
            Console.Write("└");
            Console.Write(temp.PadLeft(width, '─'));
            Console.Write("┘");
            Console.ResetColor();
            
            
        }

        public void ShowMessage(string text)
        {
            // The column puts the right border at column 77: 10 characters gives x = 66, so the
            // border is at 66 + 10 + 1. Text over 76 characters makes x negative and switches to
            // wrapping.
            ShowWindow(76 - text.Length, 1, text);
        }

    }
}
