/*
 * Checks how SerializeResult picks the branch it writes for an article from the customer's branch
 * code, using branches A (3), B (9999) and C (2).
 */
using System.Linq;
using System.Xml.Linq;
using TALRONOR.F2000.Connectors;
using TALRONOR.F2000.Konektor;
using Xunit;

public class SerializeResultTests
{
    static Branch NewBranch(string code, decimal quantity)
    {
        return new Branch { Code = code, Name = "N" + code, Quantity = quantity.ToString(), QuantityDec = quantity };
    }

    static XElement BranchFor(string branchCode)
    {
        ArticleInfo article = new ArticleInfo { ArticleCode = "1", Branches = new[] { NewBranch("A", 3), NewBranch("B", 9999), NewBranch("C", 2) } };
        ConnectorHandler handler = new ConnectorHandler();
        string xml = handler.SerializeResult(new SupplierInput(), new CustomerInput { BranchCode = branchCode }, new[] { article });
        handler.Unload();
        return XDocument.Parse(xml).Descendants("Branch").Single();
    }

    [Fact]
    public void BranchChoice()
    {
        // A known code keeps only that branch, and the unknown "X" falls back to the first. "SUM"
        // writes one branch named RESULT holding 3 + 9999 + 2 = 10001.
        Assert.Equal("C", (string)BranchFor("C").Element("Code"));
        Assert.Equal("A", (string)BranchFor("X").Element("Code"));
        XElement sum = BranchFor("SUM");
        Assert.Equal("RESULT", (string)sum.Element("Name"));
        Assert.Equal(10001m, (decimal)sum.Element("QuantityDec"));
        ConnectorHandler handler = new ConnectorHandler();
        // With no branches at all, SUM still writes exactly one quantity, 0.
        string xml = handler.SerializeResult(new SupplierInput(), new CustomerInput { BranchCode = "SUM" }, new[] { new ArticleInfo { Branches = new Branch[0] } });
        handler.Unload();
        Assert.Equal(0m, (decimal)XDocument.Parse(xml).Descendants("QuantityDec").Single());
    }
}
