/*
 * Tests PageContext.Load by writing text to a temporary file in a chosen encoding, loading it, and
 * checking the pages in BookContent. The tests check three cases: text is cut into pages of
 * PageSize characters numbered from one, an empty file gives no pages, and a load that fails
 * leaves the earlier pages in place.
 */
using System.IO;
using System.Linq;
using System.Text;
using ReadBookly;
using Xunit;

public class PageContextTests
{
    static PageContext Load(string text, Encoding encoding)
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, text, encoding);
        PageContext book = new PageContext();
        book.Load(file);
        File.Delete(file);
        return book;
    }

    [Fact]
    public void LoadCutsPagesOfPageSizeNumberedFromOne()
    {
        // Two full pages plus two characters, so three pages are expected: pages 1 and 2 of
        // PageSize characters each, and page 3 with only the leftover two.
        string text = new string('甲', PageContext.PageSize) + new string('乙', PageContext.PageSize) + "丙丁";

        PageContext book = Load(text, new UnicodeEncoding(false, true));

        Assert.Equal(new[] { 1, 2, 3 }, book.BookContent.Select(p => p.Page));
        Assert.Equal(new string('甲', PageContext.PageSize), book.BookContent[0].content);
        Assert.Equal(new string('乙', PageContext.PageSize), book.BookContent[1].content);
        Assert.Equal("丙丁", book.BookContent[2].content);
    }

    [Fact]
    public void LoadOfAnEmptyFileGivesNoPages()
    {
        Assert.Empty(Load("", new UTF8Encoding(true)).BookContent);
    }

    [Fact]
    public void LoadOfAMissingFileThrowsAndKeepsTheBook()
    {
        PageContext book = Load("第一页", new UTF8Encoding(true));

        Assert.Throws<FileNotFoundException>(() => book.Load(Path.Combine(Path.GetTempPath(), "no-such-book.txt")));
        Assert.Equal("第一页", Assert.Single(book.BookContent).content);
    }
}
