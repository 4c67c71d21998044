/*
 * Fills in and expands policy entries on tap: the text comes from a separate MainPageViewModel, is
 * copied into the tapped Products item, and the item goes to the page's PoliciesViewModel to show
 * or hide.
 */
using TorleTec.MenuItem;
using TorleTec.ViewModels;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TorleTec.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Policies : ContentPage
    {
        public Policies()
        {
            MpV = new MainPageViewModel();
            BindingContext = new MainPageViewModel()
            {
                CurrentPage = this
            };
            // The XAML sets its own BindingContext to a PoliciesViewModel, which replaces the one
            // set above; the tap handler relies on that.
            InitializeComponent();
        }
        private MainPageViewModel MpV;
        // Hide or Show the Collapsible 

        private void ListViewItem_Tapped(object sender, ItemTappedEventArgs e)
        {
            var Item = e.Item as Products; 
            if (Item.Id != "0")
            {
                var policy_content = MpV.Policies_Privacy_Cont;
               
                // Id "1" gets the privacy text; every other non-zero Id, such as "2", gets the
                // returns text.
                if (Item.Id == "1")
                    policy_content = MpV.Policies_Privacy_Cont;
                else
                    policy_content = MpV.Policies_Return_cont;

                Item.FAQ_Content = policy_content;
                Item.Icon = "minus.png";
                (BindingContext as PoliciesViewModel)?.ShoworHiddenProducts(Item);
            }
        }
    }
}
