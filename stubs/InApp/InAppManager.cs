// Stand-in for the app store's in-app purchase service: unpaid unless a test's own call sets it paid; prints each request.
using System;

public class InAppManager : NLib.NonMonoSingleton<InAppManager>
{
    /// <summary>Purchases succeed only once a test sets this.</summary>
    public bool isPaid { get; set; }

    /// <summary>The store's localized price text is the product id itself.</summary>
    public void getLocalizedInfo(string productId, out string storeId, out string price)
    {
        storeId = productId;
        price = productId;
    }

    public void purchase(string productId, Action successCallback)
    {
        Console.WriteLine("[InApp] purchase " + productId + (isPaid ? ": paid" : ": not paid"));
        if (isPaid)
        {
            successCallback();
        }
    }
}
