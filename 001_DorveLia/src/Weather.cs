namespace DorveLia
{
    public class Weather
    {
        int _no;
        double _rain;
        int _ration;
        double _duration;
        int _TidralLevel;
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
            get { return _no; }
            set { _no = value; }
        }
        public double C
        {
            get { return _rain; }
            set { _rain = value; }
        }
        public int b
        {
            get { return _ration; }
            set { _ration = value; }
        }
        public double n
        {
            get { return _duration; }
            set { _duration = value; }
        }
        public int P
        {
            get { return _TidralLevel; }
            set { _TidralLevel = value; }
        }
    }
}
