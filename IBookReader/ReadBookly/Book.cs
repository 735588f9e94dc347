namespace ReadBookly
{
    /// <summary>
    /// One page of a book, or one search result: its text and its page number, counted from 1.
    /// </summary>
    public class Book
    {
        public string content { get; set; }
        public int Page { get; set; }
    }
}
