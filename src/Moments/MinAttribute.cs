/*
 * Marks a field with a lower bound that ReflectionUtils.ConstrainMin reads and enforces when
 * assigning a value.
 */
using UnityEngine;

namespace Moments
{
    public sealed class MinAttribute : PropertyAttribute
    {
        #region Public Fields

        public readonly float min;

        #endregion

        #region Public Constructors

        public MinAttribute(float min)
        {
            this.min = min;
        }

        #endregion
    }
}
