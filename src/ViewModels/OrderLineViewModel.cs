/*
 * Builds one row per order line from the OrderLineResponse stored under the "OrderLine"
 * application property, and runs the same one-open-at-a-time expand logic as the order detail
 * list. That property must be set before construction, because the field initializer reads and
 * casts it before the constructor body runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using TorleTec.Models;

namespace TorleTec.ViewModels
{
    public class OrderLineViewModel
    {
        OrderLineList _oldProduct;
        public string FAQ_HeaderContent { get; set; }
        public ObservableCollection<OrderLineList> OrderLineList { get; set; }
        OrderLineResponse orderline = (OrderLineResponse)Application.Current.Properties["OrderLine"];
        /// <summary>
        /// Used only for its OrderLinedetail_Quantity text, which prefixes each quantity.
        /// </summary>
        MainPageViewModel MpV = new MainPageViewModel();
        public OrderLineViewModel()
        {



            this.OrderLineList = new ObservableCollection<OrderLineList>();
            // Example: a line with __position 3 and __adjustedquantity 5 becomes "Line Number:3"
            // and the quantity prefix followed by "5"; every row gets Id "1".
            for (int i = 0; i < orderline.OrderLine.Count; i++)
            {
                this.OrderLineList.Add(new OrderLineList
                {
                    Id = "1",
                    Position = "Line Number:"+orderline.OrderLine[i].__position.ToString(),
                    Quantity = MpV.OrderLinedetail_Quantity+orderline.OrderLine[i].__adjustedquantity.ToString(),
                    Icon = "add.png"

                });
            }

        }
        internal void ShoworHiddenProducts(OrderLineList OrderLineList)
        {
            // Tapping the open row again closes it and sets its icon back to add.png; tapping
            // another row closes the previous one first.
            if (_oldProduct == OrderLineList)
            {
                OrderLineList.Isvisible = !OrderLineList.Isvisible;
                if (!OrderLineList.Isvisible)
                {
                    OrderLineList.Icon = "add.png";
                }
                else
                {
                    OrderLineList.Icon = "minus.png";
                }
                UpDateProducts(OrderLineList);
            }
            else
            {

                if (_oldProduct != null)
                {
                    _oldProduct.Isvisible = false;
                    _oldProduct.Icon = "add.png";
                    UpDateProducts(_oldProduct);
                }
                OrderLineList.Isvisible = true;
                UpDateProducts(OrderLineList);
            }
            _oldProduct = OrderLineList;
        }

        void UpDateProducts(OrderLineList product)
        {
            var index = OrderLineList.IndexOf(product);
            OrderLineList.Remove(product);
            OrderLineList.Insert(index, product);
        }
    }
}
