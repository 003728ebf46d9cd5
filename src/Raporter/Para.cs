/*
 * Holds two mutable strings as a pair with value equality and a matching hash, so pairs can act as
 * keys in hashed collections; either part may be null, and two nulls compare equal.
 */
using System;
/**
 * Przwoduje dwa Stringi
 */
namespace Raporter
{
    public class Para
    {
        private string pierwszy;
        private string drugi;

        public Para() : this(null, null) { }

        public Para(string pierwszy, string drugi) 
        {
            this.pierwszy = pierwszy;
            this.drugi = drugi;
        }
        
        public string Pierwszy
        {
            get { return pierwszy; }
            set { pierwszy = value; }
        }

        public string Drugi
        {
            get { return drugi; }
            set { drugi = value; }
        }
         
        public override string ToString()
        {
            return string.Format("('{0}', '{1}')", pierwszy, drugi);
        }

        public override int GetHashCode()
        {
            // The low 16 bits of each part's hash are packed together; part hashes ending 0x1234
            // and 0xABCD give 0xABCD1234, and a null part contributes 0.
            if (pierwszy == null && drugi == null)
            {
                return 0;
            }
            int n = 0;
            if (pierwszy != null)
            {
                n |= pierwszy.GetHashCode() & 0xffff;
            }
            if (drugi != null)
            {
                n |= (drugi.GetHashCode() & 0xffff) << 16;
            }
            return n;
        }

        public override bool Equals(Object obj)
        {
            if (obj == this)
            {
                return true;
            }
            // Requires the exact type Para, so an instance of a derived class never equals a Para.
            if (obj == null || obj.GetType() != typeof(Para))
            {
                return false;
            }
            if ((pierwszy == null ? ((Para)obj).pierwszy == null : pierwszy.Equals(((Para)obj).pierwszy)) && 
                (drugi == null ? ((Para)obj).drugi == null : drugi.Equals(((Para)obj).drugi)))
            {
                return true;
            }
            return false;
        }
    }
}
