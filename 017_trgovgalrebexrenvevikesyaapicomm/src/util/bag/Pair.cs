/*
 * Carries two values of independent types, read and replaced through the getters and setters; the
 * parameterless constructor leaves both at their type's default, which is null for reference
 * types.
 */
namespace tr.gov.galrebex.renvevik.esya.api.common.util.bag
{
    /// <summary>
    /// Two values carried together.
    /// </summary>
    public class Pair<T1, T2>
    {
        private T1 mObj1;
        private T2 mObj2;

        public Pair()
        { }

        public Pair(T1 aObj1, T2 aObj2)
        {
            mObj1 = aObj1;
            mObj2 = aObj2;
        }

        public T1 getmObj1()
        {
            return mObj1;
        }

        public T2 getmObj2()
        {
            return mObj2;
        }

        public void setmObj1(T1 aObj1)
        {
            mObj1 = aObj1;
        }

        public void setmObj2(T2 aObj2)
        {
            mObj2 = aObj2;
        }
    }
}
