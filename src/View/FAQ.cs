/*
 * Fills in and toggles FAQ answers on a list page. Answer texts come from a separate
 * MainPageViewModel held in a field. The list, titles and show/hide logic come from the page's
 * BindingContext, which the XAML sets to a MenuItem.MainViewModel. A tap copies the matching
 * answer into the tapped item, then hands the item to that context to show or hide.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XLabs.Forms.Controls;

namespace TorleTec.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FAQ : ContentPage
    {
        /// <summary>
        /// Serves only as the source of answer strings; nothing in the list binds to it.
        /// </summary>
        ViewModels.MainPageViewModel MpV;
        public FAQ()
        {
            MpV = new ViewModels.MainPageViewModel();
            // InitializeComponent below applies the XAML, which assigns a new MainViewModel as
            // BindingContext and replaces this one; the tap handler's cast relies on that.
            BindingContext = new ViewModels.MainPageViewModel
            {
                CurrentPage = this
            };
            InitializeComponent();
        }

        /// <summary>
        /// Ids "1" to "9" map to MpV's nine FAQ_Answr properties. Any other Id leaves text and icon
        /// unchanged, but the item is still passed to ShoworHiddenProducts.
        /// </summary>
        private void ListViewItem_Tapped(object sender, ItemTappedEventArgs e)
        {
            TorleTec.MenuItem.Products current = e.Item as TorleTec.MenuItem.Products;

            // Example: tapping the item with Id "3" sets its Policies_Content to
            // MpV.FAQ_AnswrThree and its Icon to minus.png.
            if (current.Id == "1")
            {
                current.Policies_Content = MpV.FAQ_AnswrOne;
                current.Icon = @"minus.png";
            }
           else if (current.Id == "2")
            {
                current.Policies_Content = MpV.FAQ_AnswrTwo;
                current.Icon = @"minus.png";
            }
            else if (current.Id == "3")
            {
                current.Policies_Content = MpV.FAQ_AnswrThree;
                current.Icon = @"minus.png";
            }
            else if (current.Id == "4")
            {
                current.Policies_Content = MpV.FAQ_AnswrFour;
                current.Icon = @"minus.png";
            }
            else if (current.Id == "5")
            {
                current.Policies_Content = MpV.FAQ_AnswrFive;
                current.Icon = @"minus.png";
            }
            else if (current.Id == "6")
            {
                current.Policies_Content = MpV.FAQ_AnswrSix;
                current.Icon = @"minus.png";
            }
            else if (current.Id == "7")
            {
                current.Policies_Content = MpV.FAQ_AnswrSeven;
                current.Icon = @"minus.png";
            }
            else if (current.Id == "8")
            {
                current.Policies_Content = MpV.FAQ_AnswrEight;
                current.Icon = @"minus.png";
            }
            else if (current.Id == "9")
            {
                current.Policies_Content = MpV.FAQ_AnswrNine;
                current.Icon = @"minus.png";
            }
            (this.BindingContext as MenuItem.MainViewModel)?.ShoworHiddenProducts(current);
        }
    }
}
