/*
 * Holds a location, scale, skew and kurtosis as four public, mutable doubles; the Serializable
 * attribute lets the runtime serialize instances.
 */
using System;

namespace Core
{
    [Serializable]
    public class PrincipleComponent
    {
        public double m_dblLocation;
        public double m_dblScale;
        public double m_dblSkew;
        public double m_dblKurtosis;

        /// <summary>
        /// Copies each argument unchanged into its matching field, with no range checks.
        /// </summary>
        public PrincipleComponent(double dblLocation, double dblScale, double dblSkew, double dblKurtosis)
        {
            m_dblLocation = dblLocation;
            m_dblScale = dblScale;
            m_dblSkew = dblSkew;
            m_dblKurtosis = dblKurtosis;
        }
    }
}
