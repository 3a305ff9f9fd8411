/*
 * Holds an operation's success flag and its message or output path.
 */
using System;

namespace SignLib
{
    public class IslemSonuc
    {

        public Boolean sonuc;

        public String msj;

    }
}
