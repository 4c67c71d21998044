/*
 * Reads the signed-in organization's details and localized texts when the page is built, then on a
 * button click checks the entry and builds a feedback request carrying the message and that user's
 * id for the feedback service.
 */
using System;
using TorleTec.Service;
using TorleTec.ViewModels;
using TorleTec.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TorleTec.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Feedback : ContentPage
    {
        /// <summary>
        /// The organizationdetails property must be set before this page is constructed; otherwise
        /// this field initializer throws and the page cannot be created.
        /// </summary>
        readonly organization_info organizationdata = (organization_info)App.Current.Properties["organizationdetails"];
        readonly MainPageViewModel MpV = new MainPageViewModel();
        
        public Feedback()
        {
            InitializeComponent();
        }
        private async void SendFeedback(object sender, EventArgs e)
        {
            try
            {
                // Only an exact empty string brings up the alert; a message made only of spaces is
                // still sent.
                if (Message.Text == string.Empty)
                {
                    await DisplayAlert(MpV.Validation_Alert, MpV.Validation_User, MpV.Validation_Ok, MpV.Validation_Cancel);
                    return;
                }

                Feedbackservices service = new Feedbackservices();
                Models.FeedbackRequest request = new Models.FeedbackRequest();
                request.Message = Message.Text;
                request.UserId = organizationdata.UserId;
                request.version = "";
                request.webpage = "";
                await service.SendFeedback(request);
            }
            catch (Exception)
            {

            }
        }
    }
}
