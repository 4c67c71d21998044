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
        private void ListViewItem_Tabbed(object sender, ItemTappedEventArgs e)
        {
            TorleTec.MenuItem.Products current = e.Item as TorleTec.MenuItem.Products;

            string Answr_1 = MpV.FAQ_AnswrOne;
            var item = e.Item;
            // Example: tapping the item with Id "3" sets its Policies_Content to
            // MpV.FAQ_AnswrThree and its Icon to minus.png.
            if (current.Id == "1")
            {
                current.Policies_Content = Answr_1;
                current.Icon = @"minus.png";
            }
           else if (current.Id == "2")
            {
                string Answr_2 = MpV.FAQ_AnswrTwo;
                current.Policies_Content = Answr_2;
                current.Icon = @"minus.png";
            }
            else if (current.Id == "3")
            {
                string Answr_3 = MpV.FAQ_AnswrThree;
                current.Policies_Content = Answr_3;
                current.Icon = @"minus.png";
            }
            else if (current.Id == "4")
            {
                string Answr_4 = MpV.FAQ_AnswrFour;
                current.Policies_Content = Answr_4;
                current.Icon = @"minus.png";
            }
            else if (current.Id == "5")
            {
                string Answr_5 = MpV.FAQ_AnswrFive;
                current.Policies_Content = Answr_5;
                current.Icon = @"minus.png";
            }
            else if (current.Id == "6")
            {
                string Answr_6 = MpV.FAQ_AnswrSix;
                current.Policies_Content = Answr_6;
                current.Icon = @"minus.png";
            }
            else if (current.Id == "7")
            {
                string Answr_7 = MpV.FAQ_AnswrSeven;
                current.Policies_Content = Answr_7;
                current.Icon = @"minus.png";
            }
            else if (current.Id == "8")
            {
                string Answr_8 = MpV.FAQ_AnswrEight;
                current.Policies_Content = Answr_8;
                current.Icon = @"minus.png";
            }
            else if (current.Id == "9")
            {
                string Answr_9 = MpV.FAQ_AnswrNine;
                current.Policies_Content = Answr_9;
                current.Icon = @"minus.png";
            }
            (this.BindingContext as MenuItem.MainViewModel)?.ShoworHiddenProducts(current);
        }
    }
}
