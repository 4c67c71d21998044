/*
 * Shows the details of one order line on a page. It reads two objects that must already be stored
 * in Application.Current.Properties, fills the header labels from the first order line and its
 * matching entry in the order detail list, and then turns each order line into rows. Each row
 * pairs a column title from the response's column definitions with that line's value. The rows
 * feed a ListView that is built in code and placed under the XAML header.
 */
using TorleTec.Models;
using TorleTec.ViewModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TorleTec.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrderLine : ContentPage
    {
        /// <summary>
        /// Field initializers run before the constructor body, so both keys must be set before the
        /// page is created. A missing key or an object of another type throws here.
        /// </summary>
        OrdernumberPocResponse OrderDetailByPOCtrlNo = (OrdernumberPocResponse)Application.Current.Properties["OrderDetailByPOCtrlNo"];
        OrderLineResponse orderline = (OrderLineResponse)Application.Current.Properties["OrderLine"];
        MainPageViewModel MpV = new MainPageViewModel();

        public OrderLine()
        {
            InitializeComponent();

            // With no order lines, only the total quantity label can be set. The product name and
            // item code labels are left as they are.
            if (orderline.OrderLine.Count == 0)
            {
                for (int i = 0; i < OrderDetailByPOCtrlNo.MobileOrderlineDetailList.Count; i++)
                {
                    if (orderline.OrderLine.FirstOrDefault()?.__orderlineid == OrderDetailByPOCtrlNo.MobileOrderlineDetailList[i].OrderLineId)
                    {
                        Totalquantity.Text = OrderDetailByPOCtrlNo.MobileOrderlineDetailList[0].Quantity.Value.ToString();
                    }
                }
            }
            else
            {
                // Only the first order line is matched by id against the detail list. If several
                // entries match, the last match's values remain.
                for (int i = 0; i < OrderDetailByPOCtrlNo.MobileOrderlineDetailList.Count; i++)
                {
                    if (orderline.OrderLine[0].__orderlineid == OrderDetailByPOCtrlNo.MobileOrderlineDetailList[i].OrderLineId)
                    {
                        __productname.Text = orderline.OrderLine[0].__productname;
                        Itemcode.Text = orderline.OrderLine[0].__productarticlenumber;
                        Totalquantity.Text = OrderDetailByPOCtrlNo.MobileOrderlineDetailList[i].Quantity.Value.ToString();
                    }
                }
            }
            List<FieldValue> fieldValues = new List<FieldValue>();
            // Maps each lowercased column field name to its display title. A second column whose
            // field lowercases to the same key throws, and because this is outside the try block,
            // the page constructor fails.
            IDictionary<string, object> orderlinecolumn = new ExpandoObject();
            foreach (Column column in orderline.Columns)
            {

                orderlinecolumn.Add(column.Field.ToLower(), column.Title.ToString());
            }

            try
            {
                // Any exception in this loop is swallowed, so the rows added before the failure
                // are still shown.
                foreach (Models.OrderLine ord in orderline.OrderLine)
                {

                    // Each order line starts with a red heading row that shows its position and
                    // adjusted quantity. The line's matching column rows follow it in black.
                    fieldValues.Add(new FieldValue { Title = "Position: " + ord.__position.ToString(), Values = "Quantity: " + ord.__adjustedquantity, LabelColor = "#d52b1e", Backgroundcolor = "#e9e9e9" });
                    // A JSON round trip turns the line's properties into name/value strings. Keys
                    // are the serialized property names and are compared case-sensitively with the
                    // lowercased column fields, so a field "__ProductName" matches only a property
                    // named __productname.
                    Dictionary<string, string> lineFields = JsonConvert.DeserializeObject<Dictionary<string, string>>(JsonConvert.SerializeObject(ord));
                    foreach (KeyValuePair<string, string> field in lineFields)
                    {
                        // Rows follow the serialized property order, not the order of the columns.
                        foreach (KeyValuePair<string, object> column in orderlinecolumn)
                        {
                            if (column.Key == field.Key)
                            {
                                string value = lineFields[column.Key];
                                string title = orderlinecolumn[column.Key].ToString();
                                fieldValues.Add(new FieldValue { Title = title, Values = value, LabelColor = "#000000", Backgroundcolor = "#e9e9e9" });

                            }
                        }

                    }
                }
            }
            catch (Exception) { }
            var itemlist = new ListView()
            {
                ItemsSource = fieldValues,
                ItemTemplate = new DataTemplate(() =>
                {
                    var title = new Label();
                    title.BackgroundColor = Color.FromHex("#e9e9e9");
                    title.SetBinding(Label.TextProperty, "Title");
                    title.SetBinding(Label.TextColorProperty, "LabelColor");
                    title.FontAttributes = FontAttributes.Bold;
                    // The fixed width keeps the title column aligned across rows.
                    title.WidthRequest = 175;

                    var value = new Label();
                    title.BackgroundColor = Color.FromHex("#e9e9e9");
                    value.SetBinding(Label.TextProperty, "Values");
                    value.SetBinding(Label.TextColorProperty, "LabelColor");
                    value.VerticalOptions = LayoutOptions.FillAndExpand;

                    //final cell

                    var cell = new ViewCell();
                    cell.View = new StackLayout
                    {
                        Padding = new Thickness(0, 5),
                        Orientation = StackOrientation.Horizontal,
                        BackgroundColor = Color.FromHex("#e9e9e9"),
                        Children =
                        {
                            title,
                            new StackLayout
                            {
                                VerticalOptions = LayoutOptions.StartAndExpand,
                                Spacing = 0,
                                Children =
                                {
                                    value
                                }
                            }

                        }

                    };

                    return cell;
                })

            };


            // This replaces the page content built from XAML. Only lineheader is kept, placed
            // above the list.
            var itemDetails = new StackLayout
            {
                BackgroundColor = Color.White,
                Children =
                {
                    lineheader,
                    itemlist
                }
            };

            Content = itemDetails;
        }
    }
}
