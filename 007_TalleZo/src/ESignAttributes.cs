using System;
using System.Collections.Generic;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.attribute;

namespace TalleZo
{
    public class ESignAttributes
    {
        /// <summary>
        /// Extra attributes; nothing shown here reads this list.
        /// </summary>
        public List<IAttribute> OptionalSignAttributes { get { return _optionalAttributes; } set => _optionalAttributes = value; }

        private List<IAttribute> _optionalAttributes = new List<IAttribute>();

        public List<IAttribute> DefaultAttributes { get { _defaultAttributes.RemoveAll(a => a is SigningTimeAttr); _defaultAttributes.Insert(0, new SigningTimeAttr(DateTime.UtcNow)); return _defaultAttributes; } }

        /// <summary>
        /// The signing time is taken again each time DefaultAttributes is read, so every counter signature
        /// made through the same ESigner carries the time it was made.
        /// </summary>
        private List<IAttribute> _defaultAttributes = new List<IAttribute>();
    }
}
