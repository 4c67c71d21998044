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
            string Q1 = MpV.FAQ_QustOne;
            string Q2 = MpV.FAQ_QuestTwo;
            string Q3 = MpV.FAQ_QustThree;
            string Q4 = MpV.FAQ_QustFour;
            string Q5 = MpV.FAQ_QustFive;
            string Q6 = MpV.FAQ_QustSix;
            string Q7 = MpV.FAQ_QustSeven;
            string Q8 = MpV.FAQ_QustEight;
            string Q9 = MpV.FAQ_QustNine;
            FAQ_Title = MpV.FAQ_Title;
            FAQ_HeaderContent = MpV.FAQ_HeaderContent;           
            Products = new ObservableCollection<Products>
                {
                    new Products { Title = Q1, Id = "1", Isvisible = false, Icon = "add.png"},
                    new Products { Title = Q2, Id = "2", Isvisible = false, Icon = "add.png" },
                    new Products { Title = Q3, Id = "3", Isvisible = false, Icon = "add.png" },
                    new Products { Title = Q4, Id = "4", Isvisible = false, Icon = "add.png" },
                    new Products { Title = Q5, Id = "5", Isvisible = false, Icon = "add.png" },
                    new Products { Title = Q6, Id = "6", Isvisible = false, Icon = "add.png" },
                    new Products { Title = Q7, Id = "7", Isvisible = false, Icon = "add.png" },
                    new Products { Title = Q8, Id = "8", Isvisible = false, Icon = "add.png" },
                    new Products { Title = Q9, Id = "9", Isvisible = false, Icon = "add.png" }
                 };
        }
        public string FAQ_Title { get; set; }
        public string FAQ_HeaderContent { get; set; }


        public ObservableCollection<Products> Products { get; set; }
        private Products _oldProduct;
        internal void ShoworHiddenProducts(Products product)
        {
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

            _oldProduct = product;
        }

        private void UpDateProducts(Products product)
        {
            var index = Products.IndexOf(product);
            Products.Remove(product);
            Products.Insert(index, product);
        }
    }
}
