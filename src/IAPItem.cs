/*
 * A serializable snapshot of a Unity IAP Product: its localized title, description, price and
 * currency, plus its store-specific id. The parameterless constructor leaves every field at its
 * default.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

[Serializable]
public class IAPItem
{
    public string title;
    public string description;
    public float priceValue;
    public string price;
    public string currencyCode;
    public string sku;

    public IAPItem()
    {
    }

    public IAPItem(Product product)
    {
        this.title = product.metadata.localizedTitle;
        this.description = product.metadata.localizedDescription;
        // localizedPrice is a decimal, and the float conversion can round it; the formatted text
        // is kept separately in price.
        this.priceValue = Convert.ToSingle(product.metadata.localizedPrice);
        this.price = product.metadata.localizedPriceString;
        this.currencyCode = product.metadata.isoCurrencyCode;
        this.sku = product.definition.storeSpecificId;
    }
}
