namespace Symedor.GameEngine.Util
{
    /// <summary>
    /// A counter that steps down.
    /// </summary>
    public class StepDownCounter : CounterBase
    {
        /// <summary>
        /// Constructor that initializes this instance with the max value.
        /// </summary>
        public StepDownCounter(int maxValue)
            : base(maxValue)
        {
        }

        /// <summary>
        /// Resets the value to the MaxValue.
        /// </summary>
        public override void Reset()
        {
            // Calling Reset before counting is needed because the counter starts at 0, not at
            // MaxValue.
            Value = MaxValue;
        }

        /// <summary>
        /// Decrements the value if the value is greater than 0.
        /// </summary>
        public override void Step()
        {
            // Stops at 0 so further steps leave the counter stopped rather than going negative.
            if (Value > 0)
            {
                --Value;
            }
        }

        /// <summary>
        /// Gets whether the value is 0.
        /// </summary>
        public override bool Stopped
        {
            // Uses <= so a negative MaxValue or assigned Value also reads as stopped.
            get { return Value <= 0; }
        }
    }
}
