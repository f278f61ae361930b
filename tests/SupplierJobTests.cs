/*
 * Runs full reads and orders through ConnectToSupplier against three SupplierStub suppliers, one
 * per protocol. xUnit builds the class anew for each test, so every test starts its own stubs in
 * the constructor and stops them in Dispose. The three properties turn each stub's port into the
 * SupplierInput address for its driver name.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using TALRONOR.ErrorHandlers;
using TALRONOR.F2000.Connectors;
using TALRONOR.F2000.Konektor;
using Xunit;

public class SupplierJobTests : IDisposable
{
    readonly SupplierStub communicator = new SupplierStub("communicator", 0);
    readonly SupplierStub hart = new SupplierStub("hart", 0);
    readonly SupplierStub xpartner = new SupplierStub("xpartner", 0);

    public SupplierJobTests()
    {
        communicator.Start();
        hart.Start();
        xpartner.Start();
    }

    public void Dispose()
    {
        communicator.Stop();
        hart.Stop();
        xpartner.Stop();
    }

    SupplierInput Communicator
    {
        get { return Host.Supplier("Communicator", "127.0.0.1:" + communicator.Port); }
    }

    SupplierInput Hart
    {
        get { return Host.Supplier("HART", "127.0.0.1:" + hart.Port); }
    }

    SupplierInput Xpartner
    {
        get { return Host.Supplier("Xpartner", "http://127.0.0.1:" + xpartner.Port + "/wsdlSoapServ2.php"); }
    }

    [Fact]
    public void ReadViaCommunicator()
    {
        // Results keep the request order. The unknown 7777 keeps its code, gets PriceNet -1 and an
        // error containing "Nieznany towar".
        ArticleInfo[] articles = Host.Read(Communicator, Host.Customer("haslo1", "K"), "1001", "7777");
        Assert.Equal(10.50m, articles[0].PriceNet);
        Assert.Equal(12.92m, articles[0].PriceGross);
        Assert.Equal("Kraków", articles[0].Branches.Single().Name);
        Assert.Equal(5m, articles[0].Branches[0].QuantityDec);
        Assert.Equal("7777", articles[1].ArticleCode);
        Assert.Equal(-1m, articles[1].PriceNet);
        Assert.Contains("Nieznany towar", articles[1].Error);
    }

    [Fact]
    public void OrderViaCommunicator()
    {
        ArticleInfo[] result = Host.Order(Communicator, Host.Customer("haslo1", "K"),
            Host.Line("1001", 2, "Z", "F"), Host.Line("1002", 3, "R", "F"));
        // Order type Z counts into OrderOrdered and SumOrdered, and R into OrderReserved.
        Assert.Equal(2m, result[0].OrderOrdered);
        Assert.Equal(2m, result[0].SumOrdered);
        Assert.Equal(3m, result[1].OrderReserved);
        // The later read shows 1001 still at 5, as in ReadViaCommunicator, 1002 at 9, and its 3
        // reserved in SumReserved.
        ArticleInfo[] after = Host.Read(Communicator, Host.Customer("haslo1", "K"), "1001", "1002");
        Assert.Equal(5m, after[0].Branches[0].QuantityDec);
        Assert.Equal(9m, after[1].Branches[0].QuantityDec);
        Assert.Equal(3m, after[1].SumReserved);
    }

    [Fact]
    public void ReadViaHartPicksTheCustomersBranch()
    {
        // The customer's branch K is the only branch left for each article.
        ArticleInfo[] articles = Host.Read(Hart, Host.Customer("haslo1", "K"), "1001", "1002");
        Assert.Equal(85.00m, articles[1].PriceNet);
        Assert.Equal("K", articles[0].Branches.Single().Code);
        Assert.Equal(12m, articles[1].Branches.Single().QuantityDec);
    }

    [Fact]
    public void OrderViaHart()
    {
        // With branch W, reserving 2 of 1002 leaves 1, so the branch held 3. The next line asks
        // for 5, exceeds the 1 left and fails, and the closing read still shows 1, so the failed
        // line took nothing.
        ArticleInfo[] result = Host.Order(Hart, Host.Customer("haslo1", "W"),
            Host.Line("1001", 4, "Z", "F"), Host.Line("1002", 2, "R", "F"), Host.Line("1002", 5, "R", "F"));
        Assert.Equal(4m, result[0].SumOrdered);
        Assert.Equal(2m, result[1].SumReserved);
        Assert.Equal(1m, result[1].Branches[0].QuantityDec);
        Assert.Contains("Za mało towaru", result[2].Error);
        Assert.Equal(1m, Host.Read(Hart, Host.Customer("haslo1", "W"), "1002")[0].Branches[0].QuantityDec);
    }

    [Fact]
    public void ReadViaXpartner()
    {
        ArticleInfo[] articles = Host.Read(Xpartner, Host.Customer("haslo1", "X1"), "1001", "1002");
        Assert.Equal(new[] { "Filtr oleju", "Klocki hamulcowe" }, articles.Select(a => a.ArticleName));
        Assert.Equal(104.55m, articles[1].PriceGross);
        Assert.Equal(10.50m, articles[0].PriceNet);
        Assert.Equal("Kraków", articles[0].Branches.Single().Name);
        Assert.Equal(12m, articles[1].Branches[0].QuantityDec);
        // An unknown code in first place gets "ProductResult false" for itself only, and the codes
        // come back in request order.
        articles = Host.Read(Xpartner, Host.Customer("haslo1", "X1"), "9999", "1001");
        Assert.Equal(new[] { "9999", "1001" }, articles.Select(a => a.ArticleCode));
        Assert.Equal("ProductResult false", articles[0].Error);
    }

    [Fact]
    public void OrderViaXpartner()
    {
        // Ordering 2 and 4 leaves 23 and 11 in the SUM branch.
        ArticleInfo[] result = Host.Order(Xpartner, Host.Customer("haslo1", "SUM"), Host.Line("1001", 2, "Z", "F"), Host.Line("1002", 4, "Z", "F"));
        Assert.Equal(new[] { 2m, 4m }, result.Select(a => a.OrderOrdered));
        Assert.Equal(new[] { 23m, 11m }, Host.Read(Xpartner, Host.Customer("haslo1", "SUM"), "1001", "1002").Select(a => a.Branches[0].QuantityDec));
        // Asking for 12 of 1002 against the 11 left rejects the whole order: every line carries
        // the shortage error, and 1001 stays at 23.
        result = Host.Order(Xpartner, Host.Customer("haslo1", "SUM"), Host.Line("1001", 2, "Z", "F"), Host.Line("1002", 12, "Z", "F"));
        Assert.All(result, a => Assert.Equal("Za mało towaru: 1002", a.Error));
        Assert.Equal(23m, result[0].Branches[0].QuantityDec);
        // An unknown article likewise puts its error on every line, with the codes kept in order.
        result = Host.Order(Xpartner, Host.Customer("haslo1", "SUM"), Host.Line("1001", 2, "Z", "F"), Host.Line("9999", 1, "Z", "F"));
        Assert.Equal(new[] { "1001", "9999" }, result.Select(a => a.ArticleCode));
        Assert.All(result, a => Assert.Equal("Nieznany towar: 9999", a.Error));
    }

    [Fact]
    public void RefusedConnectionGivesTheErrorDocument()
    {
        // The private AssemblyResolve field of AppDomain holds the event's delegate; counting its
        // invocation list, or 0 when it is null, shows whether handlers added during a read are
        // removed again.
        FieldInfo resolve = typeof(AppDomain).GetField("AssemblyResolve", BindingFlags.NonPublic | BindingFlags.Instance);
        Func<int> subscribed = () => resolve.GetValue(AppDomain.CurrentDomain) == null ? 0 : ((Delegate)resolve.GetValue(AppDomain.CurrentDomain)).GetInvocationList().Length;
        int before = subscribed();
        Host.Read(Communicator, Host.Customer("haslo1", "K"), "1001");
        // Once the stub stops, the connection is refused. The output becomes a single ERROR
        // article, and its error text is written as a line of Konektor.Export.txt, which is
        // deleted first.
        communicator.Stop();
        File.Delete("Konektor.Export.txt");
        ArticleInfo article = Host.Read(Communicator, Host.Customer("haslo1", "K"), "1001").Single();
        Assert.Equal("ERROR", article.ArticleCode);
        Assert.Contains("refused", article.Error);
        Assert.Contains(article.Error, File.ReadAllLines("Konektor.Export.txt"));
        Assert.Equal(before, subscribed());
    }

    [Fact]
    public void WrongPasswordReasonInError()
    {
        // A wrong password gives the same error text for every connector and every requested
        // article.
        Assert.Equal("Błędny login lub hasło", Host.Read(Communicator, Host.Customer("zle", "K"), "1001").Single().Error);
        Assert.All(Host.Read(Hart, Host.Customer("zle", "K"), "1001", "1002"), a => Assert.Equal("Błędny login lub hasło", a.Error));
        Assert.All(Host.Read(Xpartner, Host.Customer("zle", "K"), "1001", "1002"), a => Assert.Equal("Błędny login lub hasło", a.Error));
    }

    [Fact]
    public void FileErrorHandlerAppends()
    {
        // Two separate FileErrorHandler instances both append to this fixed path, whatever the
        // ErrorType. The file is deleted first, so exactly their two lines are expected.
        string log = @"c:\tmp\log.txt";
        File.Delete(log);
        new FileErrorHandler().WriteError("pierwszy", ErrorType.Error);
        new FileErrorHandler().WriteError("drugi", ErrorType.Notice);
        Assert.Equal(new[] { "pierwszy", "drugi" }, File.ReadAllLines(log));
    }
}
