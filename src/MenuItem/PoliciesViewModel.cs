/*
 * Runs the same one-open-at-a-time accordion logic as the FAQ view model over two policy entries.
 * The constructor takes the page title and contents text from a MainPageViewModel and creates both
 * entries collapsed, on a gray background with white text. ShoworHiddenProducts and UpDateProducts
 * behave exactly as in the FAQ version.
 */
using System.Collections.ObjectModel;

namespace TorleTec.MenuItem
{
    public class PoliciesViewModel
    {
        private TorleTec.ViewModels.MainPageViewModel MpV = new TorleTec.ViewModels.MainPageViewModel();
        public PoliciesViewModel()
        {
            Policy_title = MpV.Policies_title;
            Policies_Contents = MpV.Policies_Contents;
            // Both entries get the same Policies_title text, and only Title and Id tell them
            // apart.
            Products = new ObservableCollection<Products>
            {
                new Products { Policies_title = MpV.Policies_title, Title = "Privacy Policy", Id = "1", Isvisible = false, Icon = "add.png", BGColor = "Gray", FtColor = "White"},
                new Products { Policies_title = MpV.Policies_title, Title = "Return Policy", Id = "2", Isvisible = false, Icon = "add.png", BGColor = "Gray", FtColor = "White"}
            };
        }



        public ObservableCollection<Products> Products { get; set; }
        public string Policy_title { get; set; }
        public string Policies_Contents { get; set; }

        private Products _oldProduct;
        /// <summary>
        /// Example: tapping Privacy and then Return closes Privacy with add.png and opens Return
        /// with minus.png.
        /// </summary>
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

        /// <summary>
        /// The product must be in Products, or IndexOf returns -1 and Insert throws.
        /// </summary>
        private void UpDateProducts(Products product)
        {
            var index = Products.IndexOf(product);
            Products.Remove(product);
            Products.Insert(index, product);
        }
    }
}
