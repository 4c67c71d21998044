/*
 * Serves every text of the app in the current language, one property a translation key, and lets
 * the user switch the language. When I18N's locale changes, every bound text is told to refresh.
 */
using I18NPortable;
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Xamarin.Forms;

namespace TorleTec.ViewModels
{
    /// <summary>
    /// Every text property passes its own name as the translation key, so MainPage can use
    /// nameof(property) as a binding path, and ContactUs1ViewModel inherits all the texts by
    /// deriving from this class.
    /// </summary>
    public class MainPageViewModel : BaseViewModel
    {
        /// <summary>
        /// The page that shows the language choice.
        /// </summary>
        public Page CurrentPage { get; set; }

        /// <summary>
        /// Offers the app's languages, each under its own name, and switches I18N to the chosen one.
        /// </summary>
        public ICommand ChangeLanguageCommand { get; }

        /// <summary>
        /// Subscribing to the I18N.Current singleton's event means each view model created here
        /// stays attached to it and refreshes on every language change.
        /// </summary>
        public MainPageViewModel()
        {
            // CurrentPage must be set before the command runs, because the action sheet is shown
            // on it; MainPage sets it to itself.
            ChangeLanguageCommand = new Command(async () =>
            {
                var locales = I18N.Current.Languages;
                // Names keep the order of locales, so a position in names maps straight back to a
                // locale code; for example locales ["de", "en"] give "Deutsch" and "English", and
                // choosing "English" gives index 1 and locale "en".
                var names = locales.Select(locale => new CultureInfo(locale)).Select(culture => culture.TextInfo.ToTitleCase(culture.NativeName)).ToArray();
                // Validation_Cancel labels the sheet's cancel button; cancelling returns a text
                // that is not in names, and where two locales share a native name IndexOf picks
                // the first.
                var choice = await CurrentPage.DisplayActionSheet(null, Validation_Cancel, null, names);
                // A cancelled or dismissed sheet gives -1 here, and the language is left as it
                // was.
                var index = Array.IndexOf(names, choice);
                if (index >= 0)
                    I18N.Current.Locale = locales[index];
            });
            // An empty property name tells bindings that all properties changed, so every text
            // below is read again in the new language; the handler ignores which I18N property
            // changed.
            I18N.Current.PropertyChanged += (sender, e) => OnPropertyChanged(string.Empty);
        }

        /// <summary>
        /// CallerMemberName fills key with the calling property's name, so Contactus_Title looks up
        /// "Contactus_Title"; renaming a property changes its key, and the locale entry must be
        /// renamed with it.
        /// </summary>
        string Text([CallerMemberName] string key = null) => I18N.Current[key];

        /// <summary>
        /// Keys are used verbatim, spelling included, so Contactus_Austraila and
        /// Contactus_Europe_Anstone look up exactly those strings.
        /// </summary>
        public string Contactus_Asia => Text();
        public string Contactus_Asia_Answone => Text();
        public string Contactus_Asia_Answtwo => Text();
        public string Contactus_Austraila => Text();
        public string Contactus_Austraila_Answone => Text();
        public string Contactus_Europe => Text();
        public string Contactus_Europe_Anstone => Text();
        public string Contactus_Europe_Answfour => Text();
        public string Contactus_Europe_Answthree => Text();
        public string Contactus_Europe_Answtwo => Text();
        public string Contactus_Title => Text();
        public string Contactus_USA => Text();
        public string Contactus_Usa_Ansthree => Text();
        public string Contactus_Usa_Anstwo => Text();
        public string Contactus_Usa_Answone => Text();
        public string Contactus_writeemail => Text();
        /// <summary>
        /// The FAQ answers and questions pair by their number word, and FAQ_QuestTwo is spelled
        /// unlike the other question keys, so its locale entry must match that spelling.
        /// </summary>
        public string FAQ_AnswrEight => Text();
        public string FAQ_AnswrFive => Text();
        public string FAQ_AnswrFour => Text();
        public string FAQ_AnswrNine => Text();
        public string FAQ_AnswrOne => Text();
        public string FAQ_AnswrSeven => Text();
        public string FAQ_AnswrSix => Text();
        public string FAQ_AnswrThree => Text();
        public string FAQ_AnswrTwo => Text();
        public string FAQ_HeaderContent => Text();
        public string FAQ_QuestTwo => Text();
        public string FAQ_QustEight => Text();
        public string FAQ_QustFive => Text();
        public string FAQ_QustFour => Text();
        public string FAQ_QustNine => Text();
        public string FAQ_QustOne => Text();
        public string FAQ_QustSeven => Text();
        public string FAQ_QustSix => Text();
        public string FAQ_QustThree => Text();
        public string FAQ_Title => Text();
        public string Feedback_Entry => Text();
        public string Feedback_button => Text();
        public string Forgot_Password => Text();
        public string Help_Title => Text();
        /// <summary>
        /// MainPage binds the first menu entry to Home when signed in and to Login_Login when
        /// signed out.
        /// </summary>
        public string Home => Text();
        public string Login_Contentone => Text();
        public string Login_Contenttwo => Text();
        public string Login_Icon => Text();
        public string Login_Login => Text();
        public string Login_Password => Text();
        public string Login_PasswordHint => Text();
        public string Login_RememberMe => Text();
        public string Login_ResetPassword => Text();
        public string Login_Username => Text();
        /// <summary>
        /// Labels the Feedback menu entry, which MainPage adds only for a signed-in user.
        /// </summary>
        public string Menu_Feedback => Text();
        public string OrderDetail_Cutmunber => Text();
        public string OrderDetail_Esatimated => Text();
        public string OrderDetail_NotifyMe => Text();
        public string OrderDetail_OrderNumer => Text();
        public string OrderDetail_ReceiveDate => Text();
        public string OrderDetail_SalesOrder => Text();
        public string OrderDetail_ShipDate => Text();
        public string OrderDetail_ShoppingCart => Text();
        public string OrderDetail_VendorRef => Text();
        public string OrderDetail_bill => Text();
        public string OrderDetail_detail => Text();
        public string OrderDetail_inquiry => Text();
        public string OrderDetail_send => Text();
        public string OrderDetail_ship => Text();
        public string OrderLine => Text();
        public string OrderLinedetail_Quantity => Text();
        /// <summary>
        /// OrderCnfrmPage binds its title to this name through the binding context it inherits.
        /// </summary>
        public string OrderList_Orderconfirmation => Text();
        public string OrderList_Orderdate => Text();
        public string OrderList_Ordernumber => Text();
        public string OrderList_SalesOrder => Text();
        public string OrderList_Shoppingcart => Text();
        public string OrderList_VendorRef => Text();
        public string OrderSummary_Next => Text();
        public string OrderSummary_OrderNumber => Text();
        public string OrderSummary_Orderdate => Text();
        public string OrderSummary_Organizaiton => Text();
        public string OrderSummary_ReceiveDate => Text();
        public string OrderSummary_SalesOrder => Text();
        public string OrderSummary_Update => Text();
        public string OrderSummary_VendorRef => Text();
        public string Orderdetail => Text();
        public string Orderdetail_Email => Text();
        public string Orderdetail_Orderconfirmation => Text();
        public string Orderdetail_Phone => Text();
        public string Orderdetail_Status => Text();
        public string Orderdetail_released => Text();
        public string Orderlist => Text();
        public string Ordersummary => Text();
        public string Ordersummary_ShoppingCart => Text();
        public string Ordersummary_Status => Text();
        public string PickerFour => Text();
        public string Pickerone => Text();
        public string Pickerthree => Text();
        public string Pickertwo => Text();
        public string Policies_Contents => Text();
        public string Policies_Privacy => Text();
        public string Policies_Privacy_Cont => Text();
        public string Policies_Return => Text();
        public string Policies_Return_cont => Text();
        public string Policies_title => Text();
        public string Reset_Password => Text();
        public string Reset_Password_button => Text();
        public string Reset_Password_content => Text();
        public string Reset_Password_email => Text();
        public string Search => Text();
        public string Validation_Alert => Text();
        /// <summary>
        /// Also labels the cancel button of the language choice sheet.
        /// </summary>
        public string Validation_Cancel => Text();
        public string Validation_Ok => Text();
        public string Validation_Pass => Text();
        public string Validation_PasswordHint => Text();
        public string Validation_User => Text();
        public string Write_Email => Text();
        public string Write_Email_email => Text();
        public string Write_Email_message => Text();
        public string Write_Email_name => Text();
        public string Write_Email_odrno => Text();
        public string Write_Email_orng => Text();
        public string Write_Email_send => Text();
    }
}
