/*
 * Holds three int and two double values, all set together by the constructor and later readable
 * and writable through properties that each wrap one private field.
 */
namespace DorveLia
{
    public class Weather
    {
        /// <summary>
        /// Assigns through the property setters, so each argument lands in its matching field;
        /// nothing is checked, so zero, negative or NaN values are stored as given.
        /// </summary>
        public Weather(int iA, double dC, int ib, double dn, int iP)
        {
            A = iA;
            C = dC;
            b = ib;
            n = dn;
            P = iP;
        }

        private int aValue;
        public int A { get { return aValue; } set { aValue = value; } }

        private double cValue; 
        public double C { get { return cValue; } set { cValue = value; } }
        
        private int bValue;
        public int b { get { return bValue; } set { bValue = value; } }

        private double nValue;
        public double n { get { return nValue; } set { nValue = value; } }

        private int pValue;
        public int P { get { return pValue; } set { pValue = value; } }
    }
}
