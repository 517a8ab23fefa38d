using UnityEngine;

namespace DigitalRuby.PyroParticles
{
    /// <summary>
    /// Adding this attribute to a string forces it to be visible via "SingleLine" in the inspector. This is used on the tooltip for simple config classes.
    /// </summary>
    public class SingleLineAttribute : PropertyAttribute
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="tooltip">Tooltip</param>
        public SingleLineAttribute(string tooltip)
        {
            // Only the constructor sets Tooltip, because the setter is private. It cannot change
            // afterwards.
            this.Tooltip = tooltip;
        }

        /// <summary>
        /// Tooltip string
        /// </summary>
        public string Tooltip { get; private set; }
    }
}
