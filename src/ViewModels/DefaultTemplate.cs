/*
 * Shows a bound item's date and amount side by side in a fixed-height row, both filled in through
 * bindings on the row's binding context.
 */
using Xamarin.Forms;

namespace TorleTec.ViewModels
{
    public class DefaultTemplate : AbsoluteLayout
    {
        public DefaultTemplate()
        {
            Padding = 5;
            HeightRequest = 50;

            // This is the dumb view across which the view model's properties appear.
            var dateLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Start,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };

            var amountLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.End,
                HorizontalOptions = LayoutOptions.End
            };

            // With all flags proportional, x 0 pins the date label left and x 1 pins the amount
            // right; each is half-width, full-height and vertically centred.
            Children.Add(dateLabel, new Rectangle(0, 0.5, .5, 1 ), AbsoluteLayoutFlags.All);
            Children.Add(amountLabel, new Rectangle(1, 0.5, .5, 1), AbsoluteLayoutFlags.All);

            // Paths resolve against the inherited binding context; the amount shows as culture
            // currency with two decimals.
            dateLabel.SetBinding(Label.TextProperty, "Date", stringFormat: "{0:dd MMM yyyy}");
            amountLabel.SetBinding(Label.TextProperty, "Amount", stringFormat: "{0:C2}");

        }
    }
}
