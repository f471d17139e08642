/*
 * Holds the language list and text-smoothing choices, and in Apply turns the saved settings into a
 * UI culture and a window style. Apply first sets the localization culture from the saved locale
 * name. It then rebuilds the style stored under syraRioWindow on top of syraRioWindowImpl, adding
 * display text formatting when the saved text mode matches the display entry in any supported
 * language.
 */
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using syraRio.Configurator.Properties;
using WPFLocalizeExtension.Engine;

namespace syraRio.Configurator
{
	public static class Options
	{
		/// <summary>
		/// These are resource keys, not display names, and their order sets the order of
		/// TextSmoothingModes.
		/// </summary>
		static readonly List<string> textSmoothingMode = new List<string>{ "TextDisplay", "TextIdeal" };
		static List<string> textSmothing;

		/// <summary>
		/// Maps the language name shown to the user to its culture code; Settings.Locale is
		/// compared with these keys.
		/// </summary>
		public static readonly Dictionary<string, string> SupportedLocales = new Dictionary<string, string>()
		{
			{ "English", "en-US" },
			{ "Русский" , "ru-RU" },
		};

		public static IEnumerable<string> SupportedLanguages
		{
			get { return SupportedLocales.Keys; }
		}

		public static IEnumerable<string> TextSmoothingModes
		{
			get
			{
				// Each read builds a fresh list, translated through the resource lookup in the
				// current UI culture.
				textSmothing = new List<string>();

				foreach (string s in textSmoothingMode)
				{
					textSmothing.Add(Properties.OptionsWindow.ResourceManager.GetString(s));
				}
				return textSmothing;
			}
		}

		public static void Apply()
		{
			Settings settings = Settings.Default;

			// A Locale not among the keys, such as an empty one, falls back to the invariant
			// culture.
			LocalizeDictionary.Instance.Culture =
					SupportedLocales.ContainsKey(settings.Locale) ?
					(CultureInfo)CultureInfo.GetCultureInfo(SupportedLocales[settings.Locale]) :
					(CultureInfo)CultureInfo.InvariantCulture;

			// A new style is built on every call, so a Display setter added earlier is dropped
			// once the mode is no longer Display.
			var wndParent = new Style(typeof(Window), Application.Current.Resources["syraRioWindowImpl"] as Style);

			// The stored TextMode is the name in the language it was chosen under, so it is
			// compared with the name in each supported language.
			if (SupportedLocales.Values.Any(l => Properties.OptionsWindow.ResourceManager.GetString("TextDisplay", CultureInfo.GetCultureInfo(l)) == settings.TextMode))
				wndParent.Setters.Add(new Setter(TextOptions.TextFormattingModeProperty, TextFormattingMode.Display));

			Application.Current.Resources["syraRioWindow"] = wndParent;
		}
	}
}
