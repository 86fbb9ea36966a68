using System;
using Symedor.GameEngine.Util;

namespace Symedor.GameEngine.Input
{
    /// <summary>
    /// Provides skeletal implementation of IKeyState so extending class
    /// can implement it easier.
    /// </summary>
    public abstract class KeyStateBase : IKeyState
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public KeyStateBase()
        {
            // Starting as pressed means a key held at startup does not report TurnedOn on the
            // first step.
            Pressed = true;
        }

        /// <summary>
        /// Step the current state.
        /// </summary>
        public void Step()
        {
            bool currentState = GetCurrentState();
            // TurnedOn and TurnedOff compare the previous Pressed value, which is still unchanged
            // at this point.
            TurnedOn = Pressed ? false : currentState;
            TurnedOff = Pressed ? !currentState : false;
            // Duration saturates at Int32.MaxValue instead of overflowing, and restarts at 1 on
            // any change.
            if ((Pressed == currentState) && (Duration < Int32.MaxValue))
            {
                ++Duration;
            }
            else
            {
                Duration = 1;
            }
            // Pressed is updated last, because the lines above need the previous state.
            Pressed = currentState;
        }

        /// <summary>
        /// Returns the current (pressed) state of the key.
        /// </summary>
        /// <returns>True if the key is pressed, False otherwise.</returns>
        protected abstract bool GetCurrentState();

        /// <summary>
        /// Gets whether the key is pressed or not.
        /// </summary>
        public bool Pressed { get; private set; }

        /// <summary>
        /// Gets whether the key was turned on since the last step.
        /// </summary>
        public bool TurnedOn { get; private set; }

        /// <summary>
        /// Gets whether the key was turned off since the last step.
        /// </summary>
        public bool TurnedOff { get; private set; }

        /// <summary>
        /// Gets in how many steps the state has been the same since the first state.
        /// </summary>
        public int Duration { get; private set; }

        /// <summary>
        /// Whether state transition has already finished.
        /// This should return False unless this is a temporary state and has already expired.
        /// </summary>
        public bool Finished { get { return false; } }
    }
}
