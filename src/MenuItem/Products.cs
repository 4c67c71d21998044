/*
 * Declares Products, a plain data holder for title, FAQ, regional contact and policy texts, plus
 * the display state of an expandable row; it has no logic.
 */
using Xamarin.Forms;
using TorleTec.Models;

namespace TorleTec.MenuItem
{
    public class Products
    {
        public string Title { get; set; }
        public string Id { get; set; }

        public string FAQ_Content { get; set; }
        public string ContactUs1_Content { get; set; }
        public string Europe { get; set; }
        public string USA { get; set; }
        public string Asia { get; set; }
        public string Austraila { get; set; }
        public string Australia_Content { get; set; }
        public string UsaUs_Content { get; set; }
        public string Europe_Content { get; set; }
        public string Asia_Content { get; set; }
        public string Policies_Content { get; set; }
        public string Policies_Contents { get; set; }
        public string Contactus_USA { get; set; }
        public string Contactus_Title { get; set; }
        public string Policies_title { get; set; }
        public string FAQ_Title { get; set; }
        /// <summary>
        /// Isvisible and Icon hold the row's expanded state and icon image; nothing here keeps them
        /// in step, so code that toggles one must set the other.
        /// </summary>
        public bool Isvisible { get; set; }
        public string Icon { get; set; }
        public string BGColor { get; set; }
        public string FtColor { get; set;}
    }
}
