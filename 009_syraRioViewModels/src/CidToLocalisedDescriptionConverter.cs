/*
 * Turns a channel identifier into its localised description by using it as the key into the
 * ChannelDescription resources; converting back always yields null.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using System.Resources;
using System.Text;

namespace syraRio.ViewModels
{
    public class CidToLocalisedDescriptionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var cid = (string)value;
            // A new resource manager is built on every conversion, and GetString with no culture
            // uses the current UI culture, not the culture argument; an unknown key gives null.
            var manager = new ResourceManager(typeof(Resources.ChannelDescription));
            return manager.GetString(cid);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
