/*
 * Registers the three gem products as consumables with Unity IAP, and when the store calls back it
 * wraps each of the controller's products in an IAPItem and posts Purchaser_Initialized.
 * IsInitialized turns true only once OnInitialized stores the controller.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The in-app store: initializes the gem products, keeps an IAPItem for each, and tells the scene
/// through Purchaser_Initialized.
/// </summary>
public class Purchaser : IStoreListener
{
    private static readonly string[] PRODUCT_IDS = { "gem_500", "gem_1200", "gem_2500" };

    public static readonly Purchaser Instance = new Purchaser();

    private IStoreController _controller;

    public List<IAPItem> Items = new List<IAPItem>();

    public bool IsInitialized { get { return _controller != null; } }

    public void InitializePurchasing()
    {
        // Once the controller is set, further calls do nothing.
        if (IsInitialized) return;

        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (string id in PRODUCT_IDS)
            builder.AddProduct(id, ProductType.Consumable);
        UnityPurchasing.Initialize(this, builder);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        _controller = controller;
        // Cleared first so that a repeated callback does not add duplicate items.
        Items.Clear();
        foreach (Product product in controller.products.all)
            Items.Add(new IAPItem(product));

        NotificationCenter noti = NotificationCenter.Instance;
        // Instance is null when the loaded scene has no NotificationCenter, so the post is
        // skipped.
        if (noti != null)
            noti.PostNotification(Message.Purchaser_Initialized, this);
    }
}
