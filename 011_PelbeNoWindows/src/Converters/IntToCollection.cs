/*
 * Produces the list of whole numbers from 1 up to a double n.
 */
using System;
using System.Collections.Generic;
using System.Windows.Markup;

namespace PelbeNo.Windows.Converters
{
    public class IntToCollection : AbstractConverter<double, List<int>>
    {
        protected override List<int> Convert(double value)
        {
            var items = new List<int>(Math.Max((int)value, 0));

            // The loop runs while i <= value, so 3.7 gives 1, 2, 3 and zero or less gives an empty
            // list; Math.Max keeps the capacity from going negative.
            for (int i = 1; i <= value; i++)
            {
                items.Add(i);
            }

            return items;
        }
    }
}
