// Replacement for the SmartLocalization library (not served by NuGet): only the members that the
// game's scripts call. It reads the language data shipped beside the program (Languages/<code>.txt,
// one "key=value" line a text) and starts on English.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace SmartLocalization {
	public class SmartCultureInfo {
		public string languageCode;
	}

	public class LanguageManager {
		static LanguageManager instance;
		public static LanguageManager Instance => instance ??= new LanguageManager();

		static readonly string folder = Path.Combine(AppContext.BaseDirectory, "Languages");
		Dictionary<string, string> texts = new Dictionary<string, string>();

		LanguageManager () {
			ChangeLanguage("en");
		}

		/// <summary>The language of the system's culture, when a language file serves it; else null.</summary>
		public SmartCultureInfo GetDeviceCultureIfSupported () {
			string device = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
			string code = Directory.GetFiles(folder, "*.txt").Select(Path.GetFileNameWithoutExtension)
				.FirstOrDefault(c => new CultureInfo(c).TwoLetterISOLanguageName == device);
			return code == null ? null : new SmartCultureInfo { languageCode = code };
		}

		public void ChangeLanguage (SmartCultureInfo culture) {
			ChangeLanguage(culture.languageCode);
		}

		/// <summary>A language with no data file keeps the current one.</summary>
		public void ChangeLanguage (string languageCode) {
			string file = Path.Combine(folder, languageCode + ".txt");
			if (File.Exists(file))
				texts = File.ReadAllLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]);
		}

		public string GetTextValue (string key) => texts.TryGetValue(key, out string value) ? value : null;
	}
}
