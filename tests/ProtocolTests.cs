/*
 * Feeds the connectors hand-written supplier replies and checks how they build requests and parse
 * answers: order and document fields, stock tokens, per-article errors and refusals.
 */
using System.Collections.Generic;
using System.Linq;
using TALRONOR.ErrorHandlers;
using TALRONOR.F2000.Connectors;
using TALRONOR.F2000.Connectors.HART;
using Xunit;

public class ProtocolTests
{
    [Fact]
    public void CommunicatorOrderCarriesDocumentLetterAndOrderType()
    {
        ScriptedServer server = new ScriptedServer("@ZAM#\r@ODB#firma1\r@TOW#1\r@CEN#1\r@CEB#1\r@I2O#\r@END#\r\n");
        Host.Order(Host.Supplier("Communicator", server.Url), Host.Customer("haslo1", "K"),
            Host.Line("1", 1, "Z", "F"), Host.Line("1", 1, "R", "P"), Host.Line("1", 1, "z", "M"), Host.Line("1", 1, "", "W"), Host.Line("1", 1, "X", "Q"));
        // Each order line uses its own connection; the slice runs from @DOK# to just before the \r
        // ahead of @END#. It shows F, P, M and W passed through and Q sent empty, while "z"
        // becomes Z and "", "R" and "X" all become R.
        Assert.Equal(new[] { "@DOK#F\r@ZAT#Z", "@DOK#P\r@ZAT#R", "@DOK#M\r@ZAT#Z", "@DOK#W\r@ZAT#R", "@DOK#\r@ZAT#R" },
            server.Requests.Select(r => r.Substring(r.IndexOf("@DOK#"), r.IndexOf("@END#") - r.IndexOf("@DOK#") - 1)));
    }

    [Fact]
    public void CommunicatorTwoTokenStock()
    {
        ScriptedServer server = new ScriptedServer("@ASM#\r@ODB#firma1\r@SEP#|\r@TOW#1\r@CEN#2,50\r@CEB#3\r@STA#Warszawa\u000E15\r@I2O#\r@END#\r\n");
        Branch branch = Host.Read(Host.Supplier("Communicator", server.Url), Host.Customer("haslo1", ""), "1")[0].Branches.Single();
        Assert.Equal("W", branch.Code);
        Assert.Equal("Warszawa", branch.Name);
        Assert.Equal(15m, branch.QuantityDec);
    }

    [Fact]
    public void HartFourTokensABranch()
    {
        // Branch tokens come in fours: A and B are complete, the trailing C with only two tokens
        // is dropped, and the text quantity "Dostępny" reads as 9999.
        ScriptedServer server = new ScriptedServer("#TOW$1\r#STA$A\u000EAa\u000EDostępny\u000EON\u000EB\u000EBb\u000E7\u000EON\u000EC\u000ECc\r#END$\r\n");
        CommunicatorHart hart = new CommunicatorHart(new[] { server.Url }, new DummyErrorHandler());
        Branch[] branches = hart.ReadArticlesInformation(new[] { "1" }, ReadArticleInfo.Price)[0].Branches;
        Assert.Equal(new[] { "A", "B" }, branches.Select(b => b.Code));
        Assert.Equal(new[] { 9999m, 7m }, branches.Select(b => b.QuantityDec));
    }

    [Fact]
    public void CommunicatorOrderKeepsEachAnswer()
    {
        // Two lines mean two connections, so the first gets the plain reply and the second the one
        // carrying @I2O#, whose text becomes that article's Error.
        ScriptedServer server = new ScriptedServer("@ZAM#\r@ODB#firma1\r@TOW#1\r@END#\r\n", "@ZAM#\r@I2O#Brak towaru\r@END#\r\n");
        ArticleInfo[] result = Host.Order(Host.Supplier("Communicator", server.Url), Host.Customer("haslo1", "K"), Host.Line("1", 2, "Z", "F"), Host.Line("2", 1, "Z", "F"));
        Assert.Equal(2m, result[0].OrderOrdered);
        Assert.Equal("Brak towaru", result[1].Error);
    }

    [Fact]
    public void HartShortFieldIsAnErrorForItsArticleOnly()
    {
        // The malformed "#C" field marks only article 1 as an error; article 2, on its own
        // connection, still gets price 4.
        ScriptedServer server = new ScriptedServer("#TOW$1\r#C\r#END$\r\n", "#TOW$2\r#CEN$4\r#END$\r\n");
        ArticleInfo[] result = new CommunicatorHart(new[] { server.Url }, new DummyErrorHandler()).ReadArticlesInformation(new[] { "1", "2" }, ReadArticleInfo.Price);
        Assert.StartsWith("[CommunicatorHart] Błędny komunikat", result[0].Error);
        Assert.Equal(4m, result[1].PriceNet);
    }

    [Fact]
    public void XpartnerRefusalWithoutReasonIsAnError()
    {
        string product = "<productResult>true</productResult><product><name>A</name><availability /></product>";
        // A false login with an empty error item yields "LoginResult false"; a false order answer
        // yields "OrderResult false", with OrderOrdered set to -1.
        ScriptedSoapServer login = new ScriptedSoapServer(new Dictionary<string, string> {
            { "login", "<loginResult>false</loginResult><errors><item /></errors>" }, { "getProduct", product } });
        Assert.Equal("LoginResult false", Host.Read(Host.Supplier("Xpartner", login.Url), Host.Customer("haslo1", "X0"), "1").Single().Error);
        ScriptedSoapServer order = new ScriptedSoapServer(new Dictionary<string, string> {
            { "login", "<loginResult>true</loginResult><sessionId>7</sessionId><user><recipientId>1</recipientId></user>" },
            { "getDeliveryData", "<deliveryDataResult>true</deliveryDataResult><recipients />" }, { "order", "<orderResult>false</orderResult>" }, { "getProduct", product } });
        ArticleInfo ordered = Host.Order(Host.Supplier("Xpartner", order.Url), Host.Customer("haslo1", "X0"), Host.Line("1", 2, "Z", "F")).Single();
        Assert.Equal("OrderResult false", ordered.Error);
        Assert.Equal(-1m, ordered.OrderOrdered);
    }
}
