/*
 * Drives an expandable FAQ list in which at most one question is open at a time, provided entries
 * change only through ShoworHiddenProducts. The constructor copies the title, header and nine
 * question texts from a MainPageViewModel and builds every entry collapsed with the add icon.
 * ShoworHiddenProducts either toggles the entry tapped last time or closes that one and opens the
 * new one, and it keeps the tapped entry in _oldProduct between calls.
 */
using System;
using System.Collections.ObjectModel;
using TorleTec.Models;

namespace TorleTec.MenuItem
{
    public class MainViewModel
    {
        private TorleTec.ViewModels.MainPageViewModel MpV = new TorleTec.ViewModels.MainPageViewModel();
        public MainViewModel()
        {
            FAQ_Title = MpV.FAQ_Title;
            FAQ_HeaderContent = MpV.FAQ_HeaderContent;           
            Products = new ObservableCollection<Products>
                {
                    new Products { Title = MpV.FAQ_QustOne, Id = "1", Isvisible = false, Icon = "add.png"},
                    new Products { Title = MpV.FAQ_QuestTwo, Id = "2", Isvisible = false, Icon = "add.png" },
                    new Products { Title = MpV.FAQ_QustThree, Id = "3", Isvisible = false, Icon = "add.png" },
                    new Products { Title = MpV.FAQ_QustFour, Id = "4", Isvisible = false, Icon = "add.png" },
                    new Products { Title = MpV.FAQ_QustFive, Id = "5", Isvisible = false, Icon = "add.png" },
                    new Products { Title = MpV.FAQ_QustSix, Id = "6", Isvisible = false, Icon = "add.png" },
                    new Products { Title = MpV.FAQ_QustSeven, Id = "7", Isvisible = false, Icon = "add.png" },
                    new Products { Title = MpV.FAQ_QustEight, Id = "8", Isvisible = false, Icon = "add.png" },
                    new Products { Title = MpV.FAQ_QustNine, Id = "9", Isvisible = false, Icon = "add.png" }
                 };
        }
        public string FAQ_Title { get; set; }
        public string FAQ_HeaderContent { get; set; }


        public ObservableCollection<Products> Products { get; set; }
        private Products _oldProduct;
        internal void ShoworHiddenProducts(Products product)
        {
            // This is a reference comparison, and _oldProduct is null on the first call, so the
            // else branch runs. Example: tapping entry 3 twice opens it with minus.png, then
            // closes it with add.png.
            if (_oldProduct == product)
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
                if (_oldProduct != null)
                {
                    _oldProduct.Isvisible = false;
                    _oldProduct.Icon = "add.png";
                    UpDateProducts(_oldProduct);
                }

                product.Isvisible = true;
                product.Icon = "minus.png";
                UpDateProducts(product);
            }

            // This is kept even after a collapse, so a third tap on the same entry reopens it
            // through the toggle branch.
            _oldProduct = product;
        }

        private void UpDateProducts(Products product)
        {
            // The product must already be in Products, because IndexOf gives -1 otherwise and
            // Insert throws. Removing and reinserting raises collection notifications, so a bound
            // list redraws the entry at the same position.
            var index = Products.IndexOf(product);
            Products.Remove(product);
            Products.Insert(index, product);
        }
    }
}
