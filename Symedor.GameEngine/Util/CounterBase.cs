namespace Symedor.GameEngine.Util
{
    /// <summary>
    /// Used for counting something (i.e. world steps).
    /// </summary>
    public abstract class CounterBase : ISteppable
    {
        /// <summary>
        /// Constructor that initializes this instance with the max value.
        /// </summary>
        protected CounterBase(int maxValue)
        {
            // Value starts at 0, not at MaxValue, so Reset must be called before the counter first
            // counts.
            MaxValue = maxValue;
        }

        /// <summary>
        /// Gets the max (and reset) value.
        /// </summary>
        public int MaxValue { get; set; }

        /// <summary>
        /// Gets the value of this instance.
        /// The value counts down to 0 when the counter ticks.
        /// </summary>
        public int Value { get; set; }

        /// <summary>
        /// Gets whether this instance has been finished counting (i.e. reached 0).
        /// This property should be called after the counter ticks.
        /// </summary>
        public abstract bool Stopped { get; }

        /// <summary>
        /// Gets whether this instance has been finished counting.
        /// This always returns False for a CounterBase instance.
        /// This property should be called after the counter ticks.
        /// </summary>
        public bool Finished { get { return false; } }

        /// <summary>
        /// Reset the value to the max value (used to restart).
        /// </summary>
        public abstract void Reset();

        /// <summary>
        /// Ticks this instance.
        /// </summary>
        public abstract void Step();
    }
}
