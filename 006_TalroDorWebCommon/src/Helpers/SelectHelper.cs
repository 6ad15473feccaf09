/*
 * Builds the option lists that MVC dropdowns render as SelectListItem collections: days, past and
 * future years, system time zones, gender, months, advertisement sources, countries, facility
 * location groups and leaderboard settings. The day, year and time-zone methods rebuild their
 * lists on every call, with the day and year lists based on DateTime.Today. The constructor builds
 * the gender, month, advertisement and country lists once per instance and keeps them in public
 * fields. The remaining lists are static and built once when the type's static fields are
 * initialized, so every caller shares the same objects. Most lists open with an empty-valued
 * prompt entry, and each entry's Value is the string a form posts back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Common.Helpers
{
	/// <summary>
	/// Not static, so the four instance lists exist only after construction. Each new instance
	/// repeats all of the constructor's list building and owns its own list objects, while the
	/// static lists further down are one set shared by every instance and caller.
	/// </summary>
	public sealed class SelectHelper
	{
		/// <summary>
		/// Number of years back from the current year in GetYearList. The loop includes both ends,
		/// so a value of 100 yields 101 year entries: with current year Y they run Y, Y-1, ...,
		/// Y-100, and with the prompt the list holds 102 items.
		/// </summary>
		public const int YearsDisplayCount = 100;
		/// <summary>
		/// Inclusive upper bound of GetDateList's day loop, giving Values "1" through "31". The
		/// list is the same whatever month is picked; nothing in this class checks a day against
		/// its month.
		/// </summary>
		public const int DaysDisplayCount = 31;
		/// <summary>
		/// MonthList is written out entry by entry in the constructor and not generated from this
		/// constant, so changing the value here does not change that list.
		/// </summary>
		public const int MonthsDisplayCount = 12;
		/// <summary>
		/// Public mutable fields set once by the constructor; a caller that edits an item, for
		/// example by setting Selected, changes it for every later use of the same instance.
		/// GenderList holds three items: the prompt with empty Value, then "1" and "2".
		/// </summary>
		public List<SelectListItem> GenderList;
		/// <summary>
		/// Thirteen items: a "Month:" prompt with empty Value, then the months with Values "1" to
		/// "12".
		/// </summary>
		public List<SelectListItem> MonthList;
		/// <summary>
		/// Twelve items: the prompt, then sources with consecutive Values "1" to "11". The posted
		/// number, not the text, identifies the option, so renumbering entries changes the meaning
		/// of values already posted.
		/// </summary>
		public List<SelectListItem> AdvertismentList;
		/// <summary>
		/// Country entries keyed by two-letter code, with United States preselected and no empty
		/// prompt.
		/// </summary>
		public List<SelectListItem> CountryList;

		/// <summary>
		/// Returns a fresh list on every call, so a caller may change Selected on it without
		/// affecting any other caller. The first item is a "Day:" prompt marked Selected, followed
		/// by days 1 to DaysDisplayCount, for 32 items in total.
		/// </summary>
		public List<SelectListItem> GetDateList()
		{
			// The prompt is created in the collection initializer, so it is always at index 0,
			// before any day.
			List<SelectListItem> list = new List<SelectListItem>()
			{
				new SelectListItem()
				{
					// The empty Value lets the prompt post as no day, which keeps an untouched
					// dropdown distinct from every real day number.
					Value = String.Empty,
					Text = String.Format("{0}:", DisplayResources.Day),
					Selected = true
				},
			};

			// Starts at 1, not 0, and includes DaysDisplayCount. Values have no leading zero, e.g.
			// "7" and not "07".
			for (int i = 1; i <= SelectHelper.DaysDisplayCount; i++)
			{
				list.Add(new SelectListItem()
				{
					Value = i.ToString(),
					Text = i.ToString()
				});
			}

			return list;
		}

		/// <summary>
		/// Returns past years newest first: the prompt, then the current year down to
		/// YearsDisplayCount years earlier. The list is built anew on each call from the local
		/// date, so the range moves forward when the calendar year changes.
		/// </summary>
		public List<SelectListItem> GetYearList()
		{
			// The prompt is marked Selected, so a new form opens showing "Year:" and not the
			// newest year.
			List<SelectListItem> list = new List<SelectListItem>()
			{
				new SelectListItem()
				{
					Value = String.Empty,
					Text = String.Format("{0}:", DisplayResources.Year),
					Selected = true
				},
			};

			// DateTime.Today is the local date of the machine running this code, so around New
			// Year the first year listed can differ from the year a user in another time zone
			// sees.
			int year = DateTime.Today.Year;
			// The bound is inclusive. Trace with Y as the current year: year takes Y, Y-1, ...,
			// Y-100; at Y-101 the condition fails and the loop ends.
			while (year >= (DateTime.Today.Year - SelectHelper.YearsDisplayCount))
			{
				list.Add(new SelectListItem()
				{
					Value = year.ToString(),
					Text = year.ToString()
				});
				// Counting down keeps the list in descending order, placing the most recent year
				// directly under the prompt.
				year--;
			}
			return list;
		}

		/// <summary>
		/// Counterpart of GetYearList going forward: the prompt, then the current year up to 25
		/// years ahead, in ascending order. The 25 is written inline and is not a named constant.
		/// With current year Y the entries are Y through Y+25, which is 26 years, or 27 items with
		/// the prompt.
		/// </summary>
		public List<SelectListItem> GetFutureYearList()
		{
			List<SelectListItem> list = new List<SelectListItem>()
			{
				new SelectListItem()
				{
					Value = String.Empty,
					Text = String.Format("{0}:", DisplayResources.Year),
					Selected = true
				},
			};

			int year = DateTime.Today.Year;
			// Inclusive at both ends, and the start is the current year itself, so a date later in
			// the current year can still be picked.
			while (year <= (DateTime.Today.Year + 25))
			{
				list.Add(new SelectListItem()
				{
					Value = year.ToString(),
					Text = year.ToString()
				});
				year++;
			}
			return list;
		}

		/// <summary>
		/// Lists each time zone the operating system reports, one item per zone, with no prompt and
		/// nothing preselected. TimeZoneInfo.GetSystemTimeZones runs when this method is called,
		/// but Select is lazy: each enumeration of the result creates new SelectListItem objects,
		/// so a Selected flag set during one pass is not seen on the next.
		/// </summary>
		public IEnumerable<SelectListItem> GetTimeZones()
		{
			// Value is the zone Id, which TimeZoneInfo.FindSystemTimeZoneById accepts to get the
			// zone back; Text is the display name and is only for showing. Ids depend on the host
			// system, so a value posted from a list built on one machine may not resolve on a host
			// with a different set of zones.
			return TimeZoneInfo.GetSystemTimeZones().Select(t => new SelectListItem()
			{
				Value = t.Id,
				Text = t.DisplayName,
			});
		}

		/// <summary>
		/// Builds four lists in a fixed order and assigns each one to its field once it is
		/// complete. It takes no input; everything comes from literals and DisplayResources, so the
		/// displayed text is whatever DisplayResources returns when the instance is created.
		/// </summary>
		public SelectHelper()
		{
			// The gender prompt uses the bare resource text with no trailing colon and is not
			// marked Selected. A browser shows the first option of a select when none is selected,
			// so the prompt still appears first.
			List<SelectListItem> genderList = new List<SelectListItem>();
			genderList.Add(new SelectListItem()
			{
				Value = string.Empty,
				Text = DisplayResources.Gender
			});
			// Values "1" and "2" are integer literals turned into strings. The numbers, not the
			// texts, identify the choice on postback.
			genderList.Add(new SelectListItem()
			{
				Value = (1).ToString(),
				Text = DisplayResources.Male
			});
			genderList.Add(new SelectListItem()
			{
				Value = (2).ToString(),
				Text = DisplayResources.Female
			});
			this.GenderList = genderList;

			// Month Values are unpadded ("1" to "12"), while the Texts carry a two-digit prefix
			// for display. For example, Value "9" pairs with Text "09 : " followed by the month
			// name.
			List<SelectListItem> monthList = new List<SelectListItem>();
			// This prompt is left unselected, unlike the prompts in the day and year methods,
			// which set Selected to true.
			monthList.Add(new SelectListItem()
			{
				Value = string.Empty,
				Text = String.Format("{0}:", DisplayResources.Month),
			});
			monthList.Add(new SelectListItem()
			{
				Value = (1).ToString(),
				Text = "01 : " + DisplayResources.January
			});
			monthList.Add(new SelectListItem()
			{
				Value = (2).ToString(),
				Text = "02 : " + DisplayResources.Febuary
			});
			monthList.Add(new SelectListItem()
			{
				Value = (3).ToString(),
				Text = "03 : " + DisplayResources.March
			});
			monthList.Add(new SelectListItem()
			{
				Value = (4).ToString(),
				Text = "04 : " + DisplayResources.April
			});
			monthList.Add(new SelectListItem()
			{
				Value = (5).ToString(),
				Text = "05 : " + DisplayResources.May
			});
			monthList.Add(new SelectListItem()
			{
				Value = (6).ToString(),
				Text = "06 : " + DisplayResources.June
			});
			monthList.Add(new SelectListItem()
			{
				Value = (7).ToString(),
				Text = "07 : " + DisplayResources.July
			});
			monthList.Add(new SelectListItem()
			{
				Value = (8).ToString(),
				Text = "08 : " + DisplayResources.August
			});
			monthList.Add(new SelectListItem()
			{
				Value = (9).ToString(),
				Text = "09 : " + DisplayResources.September
			});
			monthList.Add(new SelectListItem()
			{
				Value = (10).ToString(),
				Text = "10 : " + DisplayResources.October
			});
			monthList.Add(new SelectListItem()
			{
				Value = (11).ToString(),
				Text = "11 : " + DisplayResources.November
			});
			// Last month entry; the list ends at 12 and holds 13 items counting the prompt.
			monthList.Add(new SelectListItem()
			{
				Value = (12).ToString(),
				Text = "12 : " + DisplayResources.December
			});
			this.MonthList = monthList;

			// Sources are listed with consecutive Values 1 to 11. Appending a new source at the
			// end keeps the existing numbers, while inserting one in the middle would shift every
			// number after it.
			List<SelectListItem> advertismentList = new List<SelectListItem>();
			// This prompt is formatted "{0} :", with a space before the colon, unlike the "{0}:"
			// prompts elsewhere in this class.
			advertismentList.Add(new SelectListItem()
			{
				Value = string.Empty,
				Text = String.Format("{0} :", DisplayResources.SelectAnOption)
			});
			advertismentList.Add(new SelectListItem()
			{
				Value = (1).ToString(),
				Text = DisplayResources.InternetSearch
			});
			advertismentList.Add(new SelectListItem()
			{
				Value = (2).ToString(),
				Text = DisplayResources.FacebookOrYouTube
			});
			advertismentList.Add(new SelectListItem()
			{
				Value = (3).ToString(),
				Text = DisplayResources.Billboard
			});
			advertismentList.Add(new SelectListItem()
			{
				Value = (4).ToString(),
				Text = DisplayResources.TheaterAd
			});
			advertismentList.Add(new SelectListItem()
			{
				Value = (5).ToString(),
				Text = DisplayResources.BuildingSign
			});
			advertismentList.Add(new SelectListItem()
			{
				Value = (6).ToString(),
				Text = DisplayResources.Friend
			});
			advertismentList.Add(new SelectListItem()
			{
				Value = (7).ToString(),
				Text = DisplayResources.Restaurant
			});
			advertismentList.Add(new SelectListItem()
			{
				Value = (8).ToString(),
				Text = DisplayResources.CorporateOuting
			});
			advertismentList.Add(new SelectListItem()
			{
				Value = (9).ToString(),
				Text = DisplayResources.Brochure
			});
			advertismentList.Add(new SelectListItem()
			{
				Value = (10).ToString(),
				Text = DisplayResources.RadioOrTv
			});
			// Other takes the last number, 11.
			advertismentList.Add(new SelectListItem()
			{
				Value = (11).ToString(),
				Text = DisplayResources.Other
			});
			this.AdvertismentList = advertismentList;

			// Countries are ordered by English name, not by code, and their Texts are English
			// literals, not DisplayResources lookups, so this list does not follow any resource
			// localization. There is no empty prompt, so a posted form carries one of these
			// two-letter codes.
			List<SelectListItem> countryList = new List<SelectListItem>();
			countryList.Add(new SelectListItem()
			{
				Value = "AF",
				Text = "Afghanistan"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "AX",
				Text = "Åland Islands"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "AL",
				Text = "Albania"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "DZ",
				Text = "Algeria"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "AS",
				Text = "American Samoa"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "AD",
				Text = "Andorra"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "AO",
				Text = "Angola"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "AI",
				Text = "Anguilla"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "AQ",
				Text = "Antarctica"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "AG",
				Text = "Antigua and Barbuda"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "AR",
				Text = "Argentina"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "AM",
				Text = "Armenia"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "AW",
				Text = "Aruba"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "AU",
				Text = "Australia"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "AT",
				Text = "Austria"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "AZ",
				Text = "Azerbaijan"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "BS",
				Text = "Bahamas"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "BH",
				Text = "Bahrain"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "BD",
				Text = "Bangladesh"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "BB",
				Text = "Barbados"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "BY",
				Text = "Belarus"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "BE",
				Text = "Belgium"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "BZ",
				Text = "Belize"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "BJ",
				Text = "Benin"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "BM",
				Text = "Bermuda"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "BT",
				Text = "Bhutan"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "BO",
				Text = "Bolivia"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "BA",
				Text = "Bosnia and Herzegovina"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "BW",
				Text = "Botswana"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "BV",
				Text = "Bouvet Island"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "BR",
				Text = "Brazil"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "IO",
				Text = "British Indian Ocean Territory"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "BN",
				Text = "Brunei Darussalam"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "BG",
				Text = "Bulgaria"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "BF",
				Text = "Burkina Faso"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "BI",
				Text = "Burundi"
			});
			// The order follows the display name, so Cambodia (KH) sits between Burundi and
			// Cameroon even though its code starts with K.
			countryList.Add(new SelectListItem()
			{
				Value = "KH",
				Text = "Cambodia"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "CM",
				Text = "Cameroon"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "CA",
				Text = "Canada"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "CV",
				Text = "Cape Verde"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "KY",
				Text = "Cayman Islands"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "CF",
				Text = "Central African Republic"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "TD",
				Text = "Chad"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "CL",
				Text = "Chile"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "CN",
				Text = "China"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "CX",
				Text = "Christmas Island"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "CC",
				Text = "Cocos (Keeling) Islands"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "CO",
				Text = "Colombia"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "KM",
				Text = "Comoros"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "CG",
				Text = "Congo"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "CD",
				Text = "Congo, The Democratic Republic of The"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "CK",
				Text = "Cook Islands"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "CR",
				Text = "Costa Rica"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "CI",
				Text = "Cote D'ivoire"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "HR",
				Text = "Croatia"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "CU",
				Text = "Cuba"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "CY",
				Text = "Cyprus"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "CZ",
				Text = "Czech Republic"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "DK",
				Text = "Denmark"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "DJ",
				Text = "Djibouti"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "DM",
				Text = "Dominica"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "DO",
				Text = "Dominican Republic"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "EC",
				Text = "Ecuador"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "EG",
				Text = "Egypt"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "SV",
				Text = "El Salvador"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "GQ",
				Text = "Equatorial Guinea"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "ER",
				Text = "Eritrea"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "EE",
				Text = "Estonia"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "ET",
				Text = "Ethiopia"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "FK",
				Text = "Falkland Islands (Malvinas)"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "FO",
				Text = "Faroe Islands"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "FJ",
				Text = "Fiji"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "FI",
				Text = "Finland"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "FR",
				Text = "France"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "GF",
				Text = "French Guiana"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "PF",
				Text = "French Polynesia"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "TF",
				Text = "French Southern Territories"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "GA",
				Text = "Gabon"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "GM",
				Text = "Gambia"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "GE",
				Text = "Georgia"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "DE",
				Text = "Germany"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "GH",
				Text = "Ghana"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "GI",
				Text = "Gibraltar"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "GR",
				Text = "Greece"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "GL",
				Text = "Greenland"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "GD",
				Text = "Grenada"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "GP",
				Text = "Guadeloupe"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "GU",
				Text = "Guam"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "GT",
				Text = "Guatemala"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "GG",
				Text = "Guernsey"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "GN",
				Text = "Guinea"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "GW",
				Text = "Guinea-bissau"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "GY",
				Text = "Guyana"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "HT",
				Text = "Haiti"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "HM",
				Text = "Heard Island and Mcdonald Islands"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "VA",
				Text = "Holy See (Vatican City State)"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "HN",
				Text = "Honduras"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "HK",
				Text = "Hong Kong"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "HU",
				Text = "Hungary"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "IS",
				Text = "Iceland"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "IN",
				Text = "India"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "ID",
				Text = "Indonesia"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "IR",
				Text = "Iran, Islamic Republic of"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "IQ",
				Text = "Iraq"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "IE",
				Text = "Ireland"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "IM",
				Text = "Isle of Man"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "IL",
				Text = "Israel"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "IT",
				Text = "Italy"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "JM",
				Text = "Jamaica"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "JP",
				Text = "Japan"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "JE",
				Text = "Jersey"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "JO",
				Text = "Jordan"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "KZ",
				Text = "Kazakhstan"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "KE",
				Text = "Kenya"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "KI",
				Text = "Kiribati"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "KP",
				Text = "Korea, Democratic People's Republic of"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "KR",
				Text = "Korea, Republic of"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "KW",
				Text = "Kuwait"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "KG",
				Text = "Kyrgyzstan"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "LA",
				Text = "Lao People's Democratic Republic"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "LV",
				Text = "Latvia"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "LB",
				Text = "Lebanon"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "LS",
				Text = "Lesotho"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "LR",
				Text = "Liberia"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "LY",
				Text = "Libyan Arab Jamahiriya"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "LI",
				Text = "Liechtenstein"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "LT",
				Text = "Lithuania"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "LU",
				Text = "Luxembourg"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "MO",
				Text = "Macao"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "MK",
				Text = "Macedonia, The Former Yugoslav Republic of"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "MG",
				Text = "Madagascar"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "MW",
				Text = "Malawi"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "MY",
				Text = "Malaysia"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "MV",
				Text = "Maldives"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "ML",
				Text = "Mali"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "MT",
				Text = "Malta"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "MH",
				Text = "Marshall Islands"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "MQ",
				Text = "Martinique"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "MR",
				Text = "Mauritania"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "MU",
				Text = "Mauritius"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "YT",
				Text = "Mayotte"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "MX",
				Text = "Mexico"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "FM",
				Text = "Micronesia, Federated States of"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "MD",
				Text = "Moldova, Republic of"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "MC",
				Text = "Monaco"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "MN",
				Text = "Mongolia"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "ME",
				Text = "Montenegro"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "MS",
				Text = "Montserrat"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "MA",
				Text = "Morocco"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "MZ",
				Text = "Mozambique"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "MM",
				Text = "Myanmar"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "NA",
				Text = "Namibia"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "NR",
				Text = "Nauru"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "NP",
				Text = "Nepal"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "NL",
				Text = "Netherlands"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "AN",
				Text = "Netherlands Antilles"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "NC",
				Text = "New Caledonia"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "NZ",
				Text = "New Zealand"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "NI",
				Text = "Nicaragua"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "NE",
				Text = "Niger"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "NG",
				Text = "Nigeria"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "NU",
				Text = "Niue"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "NF",
				Text = "Norfolk Island"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "MP",
				Text = "Northern Mariana Islands"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "NO",
				Text = "Norway"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "OM",
				Text = "Oman"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "PK",
				Text = "Pakistan"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "PW",
				Text = "Palau"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "PS",
				Text = "Palestinian Territory, Occupied"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "PA",
				Text = "Panama"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "PG",
				Text = "Papua New Guinea"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "PY",
				Text = "Paraguay"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "PE",
				Text = "Peru"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "PH",
				Text = "Philippines"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "PN",
				Text = "Pitcairn"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "PL",
				Text = "Poland"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "PT",
				Text = "Portugal"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "PR",
				Text = "Puerto Rico"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "QA",
				Text = "Qatar"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "RE",
				Text = "Reunion"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "RO",
				Text = "Romania"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "RU",
				Text = "Russian Federation"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "RW",
				Text = "Rwanda"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "SH",
				Text = "Saint Helena"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "KN",
				Text = "Saint Kitts and Nevis"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "LC",
				Text = "Saint Lucia"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "PM",
				Text = "Saint Pierre and Miquelon"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "VC",
				Text = "Saint Vincent and The Grenadines"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "WS",
				Text = "Samoa"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "SM",
				Text = "San Marino"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "ST",
				Text = "Sao Tome and Principe"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "SA",
				Text = "Saudi Arabia"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "SN",
				Text = "Senegal"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "RS",
				Text = "Serbia"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "SC",
				Text = "Seychelles"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "SL",
				Text = "Sierra Leone"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "SG",
				Text = "Singapore"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "SK",
				Text = "Slovakia"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "SI",
				Text = "Slovenia"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "SB",
				Text = "Solomon Islands"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "SO",
				Text = "Somalia"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "ZA",
				Text = "South Africa"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "GS",
				Text = "South Georgia and The South Sandwich Islands"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "ES",
				Text = "Spain"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "LK",
				Text = "Sri Lanka"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "SD",
				Text = "Sudan"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "SR",
				Text = "Suriname"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "SJ",
				Text = "Svalbard and Jan Mayen"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "SZ",
				Text = "Swaziland"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "SE",
				Text = "Sweden"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "CH",
				Text = "Switzerland"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "SY",
				Text = "Syrian Arab Republic"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "TW",
				Text = "Taiwan"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "TJ",
				Text = "Tajikistan"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "TZ",
				Text = "Tanzania, United Republic of"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "TH",
				Text = "Thailand"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "TL",
				Text = "Timor-leste"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "TG",
				Text = "Togo"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "TK",
				Text = "Tokelau"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "TO",
				Text = "Tonga"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "TT",
				Text = "Trinidad and Tobago"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "TN",
				Text = "Tunisia"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "TR",
				Text = "Turkey"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "TM",
				Text = "Turkmenistan"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "TC",
				Text = "Turks and Caicos Islands"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "TV",
				Text = "Tuvalu"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "UG",
				Text = "Uganda"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "UA",
				Text = "Ukraine"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "AE",
				Text = "United Arab Emirates"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "GB",
				Text = "United Kingdom"
			});
			// This is the only entry in the list with Selected set to true, which makes United
			// States the initial choice when rendering applies no other selection. Moving this
			// flag changes the default country on every form that uses CountryList.
			countryList.Add(new SelectListItem()
            {
				Value = "US",
				Text = "United States",
                Selected = true
			});
			countryList.Add(new SelectListItem()
			{
				Value = "UM",
				Text = "United States Minor Outlying Islands"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "UY",
				Text = "Uruguay"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "UZ",
				Text = "Uzbekistan"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "VU",
				Text = "Vanuatu"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "VE",
				Text = "Venezuela"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "VN",
				Text = "Viet Nam"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "VG",
				Text = "Virgin Islands, British"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "VI",
				Text = "Virgin Islands, U.S."
			});
			countryList.Add(new SelectListItem()
			{
				Value = "WF",
				Text = "Wallis and Futuna"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "EH",
				Text = "Western Sahara"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "YE",
				Text = "Yemen"
			});
			countryList.Add(new SelectListItem()
			{
				Value = "ZM",
				Text = "Zambia"
			});
			// Last entry. A new country must be inserted at its place by name to keep the list in
			// name order.
			countryList.Add(new SelectListItem()
			{
				Value = "ZW",
				Text = "Zimbabwe"
			});
			// Assigned only after every entry has been added, so code running after the
			// constructor never sees a partly filled CountryList.
			this.CountryList = countryList;
		}

		/// <summary>
		/// Static, so it is built once when the type's static fields are initialized and shared by
		/// all callers. Both Value and Text of the two groups are the resource strings themselves,
		/// read at that single moment. If DisplayResources varies with culture, the posted group
		/// values stay in whatever language was active at initialization, and any comparison
		/// against them must use that same text.
		/// </summary>
		public static List<SelectListItem> FacilityListingGroups = new List<SelectListItem>()
		{
			new SelectListItem()
			{
				// The prompt's empty Value means no group has been chosen. The prompt is not
				// marked Selected.
				Value = "",
				Text = DisplayResources.LocationGroup
			},
			new SelectListItem()
			{
				Value = DisplayResources.UnitedStates,
				Text = DisplayResources.UnitedStates
			},
			new SelectListItem()
			{
				Value = DisplayResources.Europe,
				Text = DisplayResources.Europe
			},
		};
     
		/// <summary>
		/// Two static options with no prompt, Global first. The items are shared by all callers, so
		/// setting Selected on one changes it for every later render that uses this list.
		/// </summary>
		public static List<SelectListItem> LeaderboardDataTypes = new List<SelectListItem>()
		{
			new SelectListItem()
			{
				// Each option value is the enum's underlying number cast to byte and written as a
				// decimal string. A model binder or parser must turn it back into a byte-sized
				// LeaderboardDataType. Renumbering the enum changes what existing forms post.
				Value = ((byte)LeaderboardDataType.Global).ToString(),
				Text = DisplayResources.GlobalData
			},
			new SelectListItem()
			{
				Value = ((byte)LeaderboardDataType.Facility).ToString(),
				Text = DisplayResources.LocationData
			},
		};

		/// <summary>
		/// Six duration options in the order shown, starting with Custom, encoded the same way as
		/// LeaderboardDataTypes: each enum member's byte value written as a decimal string. The
		/// display order is fixed here and need not match the numeric order of the enum.
		/// </summary>
		public static List<SelectListItem> LeaderboardDurationTypes = new List<SelectListItem>()
		{
			new SelectListItem()
			{
				Value = ((byte)LeaderboardDurationType.Custom).ToString(),
				Text = DisplayResources.Custom
			},
			new SelectListItem()
			{
				Value = ((byte)LeaderboardDurationType.AllTime).ToString(),
				Text = DisplayResources.AllTime
			},
			new SelectListItem()
			{
				Value = ((byte)LeaderboardDurationType.LastXDays).ToString(),
				Text = DisplayResources.LastXDays
			},
			new SelectListItem()
			{
				Value = ((byte)LeaderboardDurationType.LastSession).ToString(),
				Text = DisplayResources.LastSession
			},
			new SelectListItem()
			{
				Value = ((byte)LeaderboardDurationType.Weekly).ToString(),
				Text = DisplayResources.Weekly
			},
			new SelectListItem()
			{
				Value = ((byte) LeaderboardDurationType.Monthly).ToString(),
				Text = DisplayResources.Monthly
			},
		};
        
		/// <summary>
		/// Unlike the two lists above, this one casts each value to Int32, not byte, so flag values
		/// above 255 are written in full. Text and order come from
		/// EnumDisplay&lt;LeaderboardFieldFlags&gt;.ToList(). The list is built once at static
		/// initialization; if that call or any resource lookup in a static initializer throws, the
		/// type fails to initialize and later access to its static members throws
		/// TypeInitializationException.
		/// </summary>
		public static List<SelectListItem> LeaderboardFields = EnumDisplay<LeaderboardFieldFlags>.ToList().Select(x => new SelectListItem()
		{
			Text = x.Display,
			Value = ((Int32)x.Value).ToString(),
		}).ToList();
	}
}
