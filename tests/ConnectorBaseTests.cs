/*
 * Checks small pieces of the connectors' shared logic directly, with no network: decimal parsing,
 * cycling through supplier addresses, and the null case of Xpartner ordering.
 */
using System.Collections.Generic;
using Communicator;
using TALRONOR.ErrorHandlers;
using TALRONOR.F2000.Connectors;
using Xpartner;
using Xunit;

public class ConnectorBaseTests
{
    [Fact]
    public void ConvertDecimalTakesCommaAndDot()
    {
        CommunicatorService service = new CommunicatorService(new DummyErrorHandler());
        Assert.Equal(12.50m, service.ConvertDecimal("12,50"));
        Assert.Equal(12.50m, service.ConvertDecimal("12.50"));
    }

    [Fact]
    public void GetUrlWrapsToFirstAddressAndIsEmptyWithNone()
    {
        // Starting at the first address, one switch moves to "b:2" and a second wraps back to
        // "a:1"; a null address list yields an empty URL rather than an exception.
        CommunicatorService service = new CommunicatorService(new string[] { "a:1", "b:2" }, new DummyErrorHandler());
        service.SwitchAddress();
        Assert.Equal("b:2", service.GetUrl());
        service.SwitchAddress();
        Assert.Equal("a:1", service.GetUrl());
        Assert.Equal("", new CommunicatorService(null, new DummyErrorHandler()).GetUrl());
    }

    [Fact]
    public void OrderArticlesOfNullListIsNull()
    {
        XpartnerService service = new XpartnerService(new DummyErrorHandler());
        Assert.Null(service.OrderArticles((List<OrderItem>)null, ReadArticleInfo.Price));
    }
}
