/*
 * Lists infrared bank choices with display labels and turns a bank type into a starting id. The
 * static constructor builds AvailableValues once, formatting each bank label with its number.
 * ToStartId returns fixed starts from 500 to 900 in steps of 100 for the numbered banks. For
 * Random, it picks a value on the first call and keeps it in a shared static field for later
 * calls.
 */
using TalroDor.Common.Enums;
using System;
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Common.Extensions
{
    public static class InfraredBankTypeUtility
    {
        static InfraredBankTypeUtility()
        {
            // Labels are read and formatted once, when the class is first used; for example, Bank3
            // gets BankNumber formatted with 3.
            AvailableValues = new List<EnumDisplay<InfraredBankType>>
            {
                new EnumDisplay<InfraredBankType>(InfraredBankType.Random, DisplayResources.Random),
                new EnumDisplay<InfraredBankType>(InfraredBankType.Bank1, string.Format(DisplayResources.BankNumber, 1)),
                new EnumDisplay<InfraredBankType>(InfraredBankType.Bank2, string.Format(DisplayResources.BankNumber, 2)),
                new EnumDisplay<InfraredBankType>(InfraredBankType.Bank3, string.Format(DisplayResources.BankNumber, 3)),
                new EnumDisplay<InfraredBankType>(InfraredBankType.Bank4, string.Format(DisplayResources.BankNumber, 4)),
                new EnumDisplay<InfraredBankType>(InfraredBankType.Bank5, string.Format(DisplayResources.BankNumber, 5))
            };
        }

        public static List<EnumDisplay<InfraredBankType>> AvailableValues { get; private set; }

        public static short ToStartId(this InfraredBankType infraredBankType)
        {
            switch (infraredBankType)
            {
                case InfraredBankType.Random:
                    if (!_randomId.HasValue)
                    {
                        Random rnd = new Random();
                        // The upper bound of Random.Next is exclusive, so the id falls between 0
                        // and 849; later Random conversions return the same stored value.
                        _randomId = (short)rnd.Next(0, 850);
                    }                    
                    return _randomId.Value;
                case InfraredBankType.Bank1: return 500;
                case InfraredBankType.Bank2: return 600;
                case InfraredBankType.Bank3: return 700;
                case InfraredBankType.Bank4: return 800;
                case InfraredBankType.Bank5: return 900;

                // Any value other than Random and the five banks throws.
                default: throw new ArgumentOutOfRangeException(nameof(infraredBankType));
            }
        }

        /// <summary>
        /// Stays null until Random is first converted, then is shared by all callers.
        /// </summary>
        private static short? _randomId;
    }
}
