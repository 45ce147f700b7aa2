/*
 * Carries a min and max int pair, fixed at construction, in a serializable request object.
 */
using System;

namespace TouhouHeartstone.Backend
{
    [Serializable]
    class GetMissingWitnessRequest
    {
        public int min { get; }
        public int max { get; }
        public GetMissingWitnessRequest(
          int min,
          int max)
        {
            this.min = min;
            this.max = max;
        }
    }
}
