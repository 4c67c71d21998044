/*
 * Backs Contact Us: the texts come from MainPageViewModel, and Products holds the contact rows of
 * one Location region, marked with the region the page's tap handler looks for. A tapped row opens
 * and the one opened before closes, as in the FAQ list.
 */
using System.Collections.ObjectModel;
using System.Linq;
using TorleTec.MenuItem;

namespace TorleTec.ViewModels
{
    public class ContactUs1ViewModel : MainPageViewModel
    {
        /// <summary>
        /// Regions take a prefix of this array, so the order here decides which titles a smaller
        /// region keeps.
        /// </summary>
        static readonly string[] Titles = { "Customer Service", "Sales", "Technical Support", "Accounts" };

        public ObservableCollection<Products> Products { get; set; }
        private Products _oldProduct;

        /// <summary>
        /// With no region given, the page shows the USA rows.
        /// </summary>
        public ContactUs1ViewModel() : this((int)Location.USA)
        {
        }

        public ContactUs1ViewModel(int location)
        {
            // The row count follows the region: EUROPE 4, USA 3, ASIA 2, anything else 1; for
            // example USA keeps Customer Service, Sales and Technical Support.
            var rows = Titles.Take(location == (int)Location.EUROPE ? 4 : location == (int)Location.USA ? 3 : location == (int)Location.ASIA ? 2 : 1);
            // Ids are one-based strings ("1", "2", ...), and only the region field matching
            // location is non-null, which tells the page which region a row belongs to.
            Products = new ObservableCollection<Products>(rows.Select((title, i) => new Products
            {
                Title = title,
                Id = (i + 1).ToString(),
                Isvisible = false,
                Icon = "add.png",
                USA = location == (int)Location.USA ? "usa" : null,
                Asia = location == (int)Location.ASIA ? "Asia" : null,
                Austraila = location == (int)Location.AUSTRALIA ? "Australia" : null,
                Europe = location == (int)Location.EUROPE ? "Europe" : null
            }));
        }

        /// <summary>
        /// Tapping the open row again toggles it and swaps its icon, while tapping another row
        /// closes and resets the previous one and opens the new one; _oldProduct always ends as the
        /// last row tapped.
        /// </summary>
        internal void ShoworHiddenProducts(Products product)
        {
            if (_oldProduct == product)
            {
                product.Isvisible = !product.Isvisible;
                product.Icon = product.Isvisible ? "minus.png" : "add.png";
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
                UpDateProducts(product);
            }
            _oldProduct = product;
        }

        /// <summary>
        /// Removing and reinserting at the same index makes the ObservableCollection raise change
        /// events, so the list redraws the row with its new Isvisible and Icon; a row not in
        /// Products gives IndexOf -1, and Insert then throws.
        /// </summary>
        private void UpDateProducts(Products product)
        {
            var index = Products.IndexOf(product);
            Products.Remove(product);
            Products.Insert(index, product);
        }
    }
}
