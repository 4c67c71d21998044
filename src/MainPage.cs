/*
 * The app's main page: a menu of the pages that fit the sign-in state beside the page shown.
 * Signed out it shows Login, signed in Home, each in a NavigationPage so they can push pages. Its
 * MainPageViewModel is the binding context that the pages inherit unless they set their own.
 */
using System;
using System.Collections.Generic;
using TorleTec.Models;
using TorleTec.View;
using TorleTec.ViewModels;
using Xamarin.Forms;

namespace TorleTec
{
    public class MainPage : FlyoutPage
    {
        public MainPage()
        {
            var viewModel = new MainPageViewModel { CurrentPage = this };
            BindingContext = viewModel;
            bool signedIn = Application.Current.Properties.TryGetValue("authorizationdata", out var authData) && ((Auth_Prop)authData).LoggedIn;

            var items = new List<Xamarin.Forms.MenuItem>();
            void Add(string text, Func<Page> create)
            {
                var item = new Xamarin.Forms.MenuItem { BindingContext = viewModel, CommandParameter = create };
                item.SetBinding(Xamarin.Forms.MenuItem.TextProperty, text);
                items.Add(item);
            }
            if (signedIn)
                Add(nameof(viewModel.Home), () => new Home());
            else
                Add(nameof(viewModel.Login_Login), () => new Login());
            Add(nameof(viewModel.FAQ_Title), () => new FAQ());
            Add(nameof(viewModel.Policies_title), () => new Policies());
            Add(nameof(viewModel.Contactus_Title), () => new ContactUs());
            if (signedIn)
                Add(nameof(viewModel.Menu_Feedback), () => new Feedback());
            Add(nameof(viewModel.Help_Title), () => new Help());

            var menu = new ListView { ItemsSource = items, ItemTemplate = new DataTemplate(typeof(TextCell)) };
            menu.ItemTemplate.SetBinding(TextCell.TextProperty, new Binding("Text"));
            menu.ItemTapped += (sender, e) =>
            {
                Detail = new NavigationPage(((Func<Page>)((Xamarin.Forms.MenuItem)e.Item).CommandParameter)());
                IsPresented = false;
            };
            Flyout = new ContentPage { Title = "Menu", Content = menu };
            Detail = new NavigationPage(((Func<Page>)items[0].CommandParameter)());
        }
    }
}
