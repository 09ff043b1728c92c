/*
 * Holds five values, A, C, b, n and P, given together to the constructor and afterwards readable
 * and writable through properties.
 */
namespace DorveLia
{
    public class Weather
    {
        int aValue;
        double cValue;
        int bValue;
        double nValue;
        int pValue;
        /// <summary>
        /// Assigns through the property setters with no checks, so any values, including zero or
        /// negative, are stored as passed; C and n take fractions, the others whole numbers.
        /// </summary>
        public Weather(int iA, double dC, int ib, double dn, int iP)
        {
            A = iA;
            C = dC;
            b = ib;
            n = dn;
            P = iP;
        }
        public int A
        {
            get { return aValue; }
            set { aValue = value; }
        }
        public double C
        {
            get { return cValue; }
            set { cValue = value; }
        }
        public int b
        {
            get { return bValue; }
            set { bValue = value; }
        }
        public double n
        {
            get { return nValue; }
            set { nValue = value; }
        }
        public int P
        {
            get { return pValue; }
            set { pValue = value; }
        }
    }
}
