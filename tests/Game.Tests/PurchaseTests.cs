/*
 * Buys a gem product through the in-app purchase manager and checks what a purchase ending in a
 * user cancellation leaves behind. It checks this through the notifications the purchase posts,
 * the gem count and a second purchase. Listen records every message of the given names into
 * _posted, and Posted reads the latest one back. RunUntil advances engine frames until a condition
 * holds. Listening starts before Initialize so the initialization message is caught, and all
 * listeners are removed before the assertions read the record.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using GameLib.NotificationCenter;
using GamePurchasing;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Game.Tests
{
    public class PurchaseTests
    {
        private readonly List<NotificationMessage> _posted = new List<NotificationMessage>();

        private void Listen(params string[] names)
        {
            foreach (string name in names)
            {
                // Registering with this as the owner is what lets RemoveRegister(this) drop every
                // listener at once.
                NotificationCenter.Default.Register(name, this, msg => _posted.Add(NotificationMessage.Create(msg.Name, msg.Source, msg.UserInfo)));
            }
        }

        private NotificationMessage Posted(string name)
        {
            // FindLast returns the newest message, so NetworkLoading reads true just after the
            // purchase starts and false once it has failed.
            return _posted.FindLast(msg => msg.Name == name);
        }

        private static void RunUntil(Func<bool> done)
        {
            // The wait stops after 300 frames, sleeping 1 ms each, so a message that never comes
            // ends in failed assertions rather than an endless loop.
            for (int i = 0; i < 300 && !done(); i++)
            {
                Engine.RunFrame(Program.FrameTime);
                Thread.Sleep(1);
            }
        }

        [Fact]
        public void GemPurchaseEndsUnpaidAndGivesNoGems()
        {
            ConfigTests.LoadConfigs();
            ConfigHandler<ModuleManager>.Instance.ReloadGameData();
            GameServer.Start();
            double gems = DataHandler<ResourceDataHandler>.Instance.GetCacheData(2).count;
            ShopProductConfig gemProduct = DataHandler<ShopDataHandler>.Instance.GetShopProducts(ShopProductType.gem)[0];
            Listen("PurchaseInitialized", "NetworkLoading", "PurchaseFailed", "PurchaseResult", ShopNotification.BuyProductResult);

            IAPManager.Instance.Initialize(DataHandler<ShopDataHandler>.Instance.IAPProductConfigs);
            RunUntil(() => Posted("PurchaseInitialized") != null);
            Assert.True(IAPManager.Instance.PurchaseProduct(gemProduct.ProductIdentifier));
            Assert.True((bool)Posted("NetworkLoading").UserInfo);
            RunUntil(() => Posted("PurchaseFailed") != null);

            NotificationCenter.Default.RemoveRegister(this);
            // The failure names the same store id that was bought and gives UserCancelled as its
            // reason.
            Assert.Equal(gemProduct.ProductIdentifier, ((Product)Posted("PurchaseFailed").Source).definition.storeSpecificId);
            Assert.Equal(PurchaseFailureReason.UserCancelled, (PurchaseFailureReason)Posted("PurchaseFailed").UserInfo);
            Assert.False((bool)Posted("NetworkLoading").UserInfo);
            Assert.Null(Posted("PurchaseResult"));
            Assert.Null(Posted(ShopNotification.BuyProductResult));
            Assert.Equal(gems, DataHandler<ResourceDataHandler>.Instance.GetCacheData(2).count);
            // The failed purchase was dropped: the product can be bought again.
            Assert.True(IAPManager.Instance.PurchaseProduct(gemProduct.ProductIdentifier));
            Engine.RunFrame(Program.FrameTime);
            Engine.RunFrame(Program.FrameTime);
        }
    }
}
