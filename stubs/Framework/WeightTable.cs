// Stand-in for the maker's framework weight table: keys with integer weights, and a draw in which
// each key's chance is its weight over the sum of all weights.
using System;
using System.Collections.Generic;

namespace Zenlebex.Framework
{
    public class WeightTable<T>
    {
        private readonly List<KeyValuePair<T, int>> _table;
        private int _totalWeight;

        /// <summary>
        /// capacity is the number of entries room is made for at first.
        /// </summary>
        public WeightTable(int capacity)
        {
            _table = new List<KeyValuePair<T, int>>(capacity);
            _totalWeight = 0;
        }

        public void Add(T key, int weight)
        {
            _table.Add(new KeyValuePair<T, int>(key, weight));
            _totalWeight += weight;
        }

        /// <summary>
        /// Rolls 0..total-1 and walks the entries in the order they were added, taking the one the
        /// roll falls in. Fails when the weights add up to nothing.
        /// </summary>
        public bool RandKey(Random random, out T key, out string errorMessage)
        {
            key = default(T);
            errorMessage = "";
            if (_totalWeight <= 0)
            {
                errorMessage = "[WeightTable.RandKey] total weight is " + _totalWeight + ", nothing to draw.";
                return false;
            }

            int randResult = random.Next(_totalWeight);
            foreach (KeyValuePair<T, int> pair in _table)
            {
                randResult -= pair.Value;
                if (randResult < 0)
                {
                    key = pair.Key;
                    return true;
                }
            }

            errorMessage = "[WeightTable.RandKey] randResult out of range!";
            return false;
        }

        /// <summary>
        /// The (key, weight) pairs in the order they were added.
        /// </summary>
        public IEnumerable<KeyValuePair<T, int>> GetTableIterator()
        {
            return _table;
        }
    }
}
