using System;

namespace Corgi.GameLogic
{
    /// <summary>
    /// The combat's own random source. The same seed always gives the same sequence, so a replay
    /// of the recorded inputs with the recorded seed repeats the combat. A new instance seeds
    /// itself from the clock until SetSeed is called.
    /// </summary>
    [Serializable]
    public class CorgiCombatRandom
    {
        private int _seed;
        private uint _state;

        public CorgiCombatRandom()
        {
            SetSeed(Environment.TickCount);
        }

        public int Seed
        {
            get { return _seed; }
        }

        public void SetSeed(int seed)
        {
            _seed = seed;
            // xorshift never leaves a zero state, so zero is mapped to a fixed non-zero one.
            _state = (uint)seed;
            if (_state == 0)
                _state = 0x9E3779B9;
        }

        private uint Next()
        {
            uint x = _state;
            x ^= x << 13;
            x ^= x >> 17;
            x ^= x << 5;
            _state = x;
            return x;
        }

        /// <summary>
        /// A value in [0, 1).
        /// </summary>
        public float Prob()
        {
            return (Next() >> 8) / 16777216.0f;
        }

        /// <summary>
        /// min..max-1; min when the range is empty.
        /// </summary>
        public int Range(int min, int max)
        {
            if (max <= min)
                return min;

            return min + (int)(Next() % (uint)(max - min));
        }

        /// <summary>
        /// A value in [min, max).
        /// </summary>
        public float Range(float min, float max)
        {
            return min + (max - min) * Prob();
        }

        /// <summary>
        /// True with the given chance in percent: 0 never, 100 always.
        /// </summary>
        public bool CalcPercent(int percent)
        {
            return Range(0, 100) < percent;
        }
    }
}
