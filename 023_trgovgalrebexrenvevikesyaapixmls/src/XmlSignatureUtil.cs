/*
 * Builds and searches DOM nodes in the XML-DSig and XAdES namespaces, and turns documents or
 * elements into canonical bytes. The lookups (child, children, findById, signaturesIn) only read
 * the tree, while childOrCreate and insertOrdered add nodes in place. An element is canonicalised
 * by first copying it into its own document along with the namespace declarations it inherits. One
 * of four C14N transforms then runs on that copy, so the element's own document is left untouched.
 * Times are written as second-precision UTC and read back as UTC, and documents are saved
 * unindented.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;

namespace tr.gov.galrebex.renvevik.esya.api.xmlsignature
{
    /// <summary>
    /// DOM and canonicalisation helpers shared by the XML signature classes. Canonical forms come
    /// from System.Security.Cryptography.Xml; an element is canonicalised as a copy that carries
    /// the namespace declarations of its ancestors, the way SignedXml does it, so the bytes made
    /// here are the bytes SignedXml checks.
    /// </summary>
    internal static class XmlSignatureUtil
    {
        internal const string NS_DS = SignedXml.XmlDsigNamespaceUrl;
        internal const string NS_XADES = "http://uri.etsi.org/01903/v1.3.2#";
        internal const string TYPE_SIGNED_PROPERTIES = "http://uri.etsi.org/01903#SignedProperties";
        internal const string TYPE_COUNTERSIGNED_SIGNATURE = "http://uri.etsi.org/01903#CountersignedSignature";

        /// <summary>
        /// Both creators fix the prefix, ds or xades, so the elements they build serialise with
        /// that prefix whatever the document already declares.
        /// </summary>
        internal static XmlElement createDs(XmlDocument aDoc, string aName)
        {
            return aDoc.CreateElement("ds", aName, NS_DS);
        }

        internal static XmlElement createXades(XmlDocument aDoc, string aName)
        {
            return aDoc.CreateElement("xades", aName, NS_XADES);
        }

        /// <summary>
        /// Returns the first direct child element, in document order, whose local name and
        /// namespace both match; a null parent gives null, and deeper descendants are not searched.
        /// </summary>
        internal static XmlElement child(XmlNode aParent, string aNs, string aLocalName)
        {
            if (aParent == null)
                return null;
            foreach (XmlNode node in aParent.ChildNodes)
            {
                if (node is XmlElement e && e.LocalName == aLocalName && e.NamespaceURI == aNs)
                    return e;
            }
            return null;
        }

        internal static List<XmlElement> children(XmlNode aParent, string aNs, string aLocalName)
        {
            List<XmlElement> list = new List<XmlElement>();
            foreach (XmlNode node in aParent.ChildNodes)
            {
                // A null local name skips both the name and the namespace test and returns every
                // element child; insertOrdered relies on this to list all siblings.
                if (node is XmlElement e && (aLocalName == null || (e.LocalName == aLocalName && e.NamespaceURI == aNs)))
                    list.Add(e);
            }
            return list;
        }

        internal static XmlElement childOrCreate(XmlElement aParent, string aNs, string aLocalName)
        {
            XmlElement e = child(aParent, aNs, aLocalName);
            if (e == null)
            {
                // The prefix is ds for the DSig namespace and xades for any other namespace, and
                // the new element is always appended last, unlike in insertOrdered.
                e = aParent.OwnerDocument.CreateElement(aNs == NS_DS ? "ds" : "xades", aLocalName, aNs);
                aParent.AppendChild(e);
            }
            return e;
        }

        /// <summary>
        /// Puts aNew under aParent in the place aOrder gives its local name, replacing an element
        /// of the same name.
        /// </summary>
        internal static void insertOrdered(XmlElement aParent, XmlElement aNew, string[] aOrder)
        {
            XmlElement old = child(aParent, aNew.NamespaceURI, aNew.LocalName);
            if (old != null)
            {
                // Replacing in place keeps the old element's position, so the order list is not
                // consulted.
                aParent.ReplaceChild(aNew, old);
                return;
            }
            // Example with order {A, B, C} and children A, C: inserting B gives index 1, A ranks 0
            // and is passed, C ranks 2 and B goes before it. Children whose names are not in the
            // order rank -1 and are never chosen as the insertion point; a new name missing from
            // the order also gets -1, so it lands before the first listed child.
            int index = Array.IndexOf(aOrder, aNew.LocalName);
            foreach (XmlElement e in children(aParent, null, null))
            {
                if (Array.IndexOf(aOrder, e.LocalName) > index)
                {
                    aParent.InsertBefore(aNew, e);
                    return;
                }
            }
            aParent.AppendChild(aNew);
        }

        /// <summary>
        /// Element with an Id, ID or id attribute of this value, in document order.
        /// </summary>
        internal static XmlElement findById(XmlNode aRoot, string aId)
        {
            if (aRoot == null)
                return null;
            // Depth-first pre-order: an element is tested before its descendants, and its
            // descendants before its next sibling, which gives document order; aRoot itself is
            // never tested.
            foreach (XmlNode node in aRoot.ChildNodes)
            {
                if (node is XmlElement e)
                {
                    if (e.GetAttribute("Id") == aId || e.GetAttribute("ID") == aId || e.GetAttribute("id") == aId)
                        return e;
                    XmlElement found = findById(e, aId);
                    if (found != null)
                        return found;
                }
            }
            return null;
        }

        internal static List<XmlElement> signaturesIn(XmlNode aRoot)
        {
            List<XmlElement> list = new List<XmlElement>();
            // aRoot is added first because GetElementsByTagName on an element returns only its
            // descendants; nested signatures such as countersignatures follow in document order.
            if (aRoot is XmlElement self && self.LocalName == "Signature" && self.NamespaceURI == NS_DS)
                list.Add(self);
            foreach (XmlNode node in (aRoot is XmlDocument d ? d.GetElementsByTagName("Signature", NS_DS) : ((XmlElement)aRoot).GetElementsByTagName("Signature", NS_DS)))
                list.Add((XmlElement)node);
            return list;
        }

        /// <summary>
        /// Copy of an element as a document of its own, with the namespace declarations in scope
        /// at its place added to its root.
        /// </summary>
        internal static XmlDocument copyElement(XmlElement aElement)
        {
            // PreserveWhitespace keeps whitespace text nodes, which canonical forms include, so
            // the copy canonicalises to the same bytes as the original content.
            XmlDocument copy = new XmlDocument { PreserveWhitespace = true };
            copy.LoadXml(aElement.OuterXml);
            XmlElement root = copy.DocumentElement;
            // Ancestors are walked nearest first, and a declaration is added only when the root
            // lacks that attribute name. A nearer redeclaration of a prefix therefore wins, and
            // declarations already on the element stay.
            for (XmlNode p = aElement.ParentNode; p is XmlElement pe; p = p.ParentNode)
            {
                foreach (XmlAttribute a in pe.Attributes)
                {
                    if ((a.Prefix == "xmlns" || a.Name == "xmlns") && !root.HasAttribute(a.Name))
                        root.SetAttribute(a.Name, a.Value);
                }
            }
            return copy;
        }

        internal static XmlDocument copyDocument(XmlDocument aDoc)
        {
            // Reparsing the serialised text gives an independent document, so edits to the copy do
            // not reach aDoc.
            XmlDocument copy = new XmlDocument { PreserveWhitespace = true };
            copy.LoadXml(aDoc.OuterXml);
            return copy;
        }

        internal static void removeComments(XmlDocument aDoc)
        {
            foreach (XmlNode c in aDoc.SelectNodes("//comment()"))
                c.ParentNode.RemoveChild(c);
        }

        internal static bool isC14n(string aAlgorithm)
        {
            // The same four URLs that canonicalize accepts: inclusive and exclusive C14N, each
            // with or without comments.
            return aAlgorithm == SignedXml.XmlDsigC14NTransformUrl || aAlgorithm == SignedXml.XmlDsigC14NWithCommentsTransformUrl
                || aAlgorithm == SignedXml.XmlDsigExcC14NTransformUrl || aAlgorithm == SignedXml.XmlDsigExcC14NWithCommentsTransformUrl;
        }

        internal static byte[] canonicalize(XmlDocument aDoc, string aAlgorithm)
        {
            Transform t;
            // Any other algorithm, including a transform URL that is not canonicalisation, throws
            // XMLSignatureException.
            if (aAlgorithm == SignedXml.XmlDsigC14NTransformUrl)
                t = new XmlDsigC14NTransform(false);
            else if (aAlgorithm == SignedXml.XmlDsigC14NWithCommentsTransformUrl)
                t = new XmlDsigC14NTransform(true);
            else if (aAlgorithm == SignedXml.XmlDsigExcC14NTransformUrl)
                t = new XmlDsigExcC14NTransform(false);
            else if (aAlgorithm == SignedXml.XmlDsigExcC14NWithCommentsTransformUrl)
                t = new XmlDsigExcC14NTransform(true);
            else
                throw new XMLSignatureException("Desteklenmeyen kanonikleştirme yöntemi: " + aAlgorithm);
            t.LoadInput(aDoc);
            // The transform output is read fully into a byte array inside the using block, so the
            // stream is disposed once copied.
            using (Stream s = (Stream)t.GetOutput(typeof(Stream)))
            {
                MemoryStream ms = new MemoryStream();
                s.CopyTo(ms);
                return ms.ToArray();
            }
        }

        internal static byte[] canonicalizeElement(XmlElement aElement, string aAlgorithm)
        {
            // Canonicalising a standalone copy leaves aElement's document unchanged and supplies
            // the inherited namespaces that inclusive C14N must render.
            return canonicalize(copyElement(aElement), aAlgorithm);
        }

        /// <summary>
        /// xsd:dateTime in UTC, to the second; an Unspecified time counts as local.
        /// </summary>
        internal static string formatTime(DateTime aTime)
        {
            // Fractional seconds are dropped: a Local time of 12:30:45.678 in a UTC+3 zone gives a
            // time part of 09:30:45Z.
            return aTime.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", System.Globalization.CultureInfo.InvariantCulture);
        }

        internal static DateTime parseTime(string aText)
        {
            // Surrounding whitespace is trimmed, and a value with an offset such as +03:00 comes
            // back converted to UTC. Text that is not an xsd:dateTime throws FormatException.
            return XmlConvert.ToDateTime(aText.Trim(), XmlDateTimeSerializationMode.Utc);
        }

        /// <summary>
        /// Saves without indenting (indenting would change signed content), UTF-8 without BOM.
        /// </summary>
        internal static void save(XmlDocument aDoc, Stream aStream)
        {
            XmlWriterSettings settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = false };
            // Disposing the writer flushes it; with the default settings aStream itself is left
            // open for the caller.
            using (XmlWriter w = XmlWriter.Create(aStream, settings))
                aDoc.Save(w);
        }
    }
}
