/*
 * Backs an accordion of two order sections, billing and shipping, which both start with the
 * add.png icon. ShoworHiddenProducts toggles the tapped section and closes the one tapped before
 * it, which is remembered in _oldProduct, so at most one section is open. Every change is pushed
 * out by removing the item and reinserting it at the same index, so observers of the collection
 * see it as a remove followed by an insert.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using TorleTec.Models;

namespace TorleTec.ViewModels
{
    public class OrderDetailViewModel
    {
        /// <summary>
        /// The last section passed to ShoworHiddenProducts; null before the first tap.
        /// </summary>
        OrderDetaildata _oldProduct;
        public ObservableCollection<OrderDetaildata> OrderDetail { get; set; }
        public OrderDetailViewModel()
        {
            this.OrderDetail = new ObservableCollection<OrderDetaildata>()
            {
              new OrderDetaildata {Title = "Bill To Information",Id="1",Icon = "add.png" },
                new OrderDetaildata {Title = "Ship To Information",Id="2",Icon = "add.png"},
            };


        }
        internal void ShoworHiddenProducts(OrderDetaildata product)
        {
            if(_oldProduct == product)
            {
                product.Isvisible = !product.Isvisible;
                if (!product.Isvisible)
                {
                    product.Icon = "add.png";
                }
                else
                {
                    product.Icon = "minus.png";
                }
                UpDateProducts(product);
            }
            else
            {

                if(_oldProduct != null)
                {
                    _oldProduct.Isvisible = false;
                    _oldProduct.Icon = "add.png";
                    UpDateProducts(_oldProduct);
                }
                product.Isvisible = true;
                UpDateProducts(product);
            }
            _oldProduct = product;
        }

        void UpDateProducts(OrderDetaildata product)
        {
            // The item must already be in OrderDetail, otherwise IndexOf returns -1 and Insert
            // throws.
            var index = OrderDetail.IndexOf(product);
            OrderDetail.Remove(product);
            OrderDetail.Insert(index, product);
        }
    }
}
