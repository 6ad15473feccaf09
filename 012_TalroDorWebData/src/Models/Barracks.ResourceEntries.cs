/*
 * Plain holders for localized text: LanguageResource carries a named value with its comment, and
 * LanguageResourceFile.From copies the language and translated value out of a
 * BarracksResourceTranslation.
 */
namespace TalroDor.Web.Data.Models
{
	public class LanguageResource
	{ 
		public string Comment { get; set; }
		public string Name { get; set; }
		public string Value { get; set; }
	}

	public class LanguageResourceFile
	{
		public string Language { get; set; }
		public string TranslatedValue { get; set; }

		public static LanguageResourceFile From(BarracksResourceTranslation barracksResourceTranslation)
		{
			return new LanguageResourceFile()
			{
				Language = barracksResourceTranslation.Language,
				TranslatedValue = barracksResourceTranslation.TranslatedValue
			};
		}
	}
}
