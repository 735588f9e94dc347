using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ReadBookly
{
    /// <summary>
    /// The open book: a .txt file cut into pages of PageSize characters.
    /// </summary>
    public class PageContext
    {
        public const int PageSize = 500;

        /// <summary>
        /// The pages of the open book, null before one is loaded.
        /// </summary>
        public List<Book> BookContent;

        /// <summary>
        /// Reads the book in the system's encoding unless a byte-order mark names another;
        /// BookContent changes only when the file could be read.
        /// </summary>
        public void Load(string fileName)
        {
            string text;
            using (StreamReader reader = new StreamReader(fileName, Encoding.Default, true))
                text = reader.ReadToEnd();
            List<Book> pages = new List<Book>();
            for (int i = 0; i < text.Length; i += PageSize)
                pages.Add(new Book { content = text.Substring(i, Math.Min(PageSize, text.Length - i)), Page = pages.Count + 1 });
            BookContent = pages;
        }
    }
}
