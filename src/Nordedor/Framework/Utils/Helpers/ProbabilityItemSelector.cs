using System.Linq;

namespace Nordedor.Framework.Utils.Helpers
{
    public static class ProbabilityItemSelector
    {
        // Weighted pick; the weights need not add up to 1.
        public static ProbabilityItem<T> Select<T>(params ProbabilityItem<T>[] items)
        {
            // Example: with weights 1 and 3 the total is 4, and a roll of 2.5 passes the first
            // item (1.5 left) and lands in the second.
            double total = items.Sum(x => x.Probability);
            double roll = UnityEngine.Random.value * total;
            foreach (var item in items)
            {
                roll -= item.Probability;
                if (roll < 0)
                    return item;
            }

            // Random.value can be exactly 1, which makes the roll equal the total; then no item
            // drives it below 0, and the last item with a positive weight is taken.
            return items.Last(x => x.Probability > 0);
        }
    }
}
