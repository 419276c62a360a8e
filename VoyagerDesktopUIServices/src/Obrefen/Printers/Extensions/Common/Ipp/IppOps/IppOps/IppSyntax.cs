using System;
using System.Collections;

namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps {
    //A syntax class is used to identify the type of values that can be supported
    //in a given attribute at any position (attribute, member attribute, set attribute).

    /// <summary>
    /// This class represents the official syntax types specified in the
    /// Internet Printing Protocol (IPP) RFC's.
    /// <para>
    /// <b>Delimiter tag identifiers</b> :
    /// All delimiter tags have a special hexadecimal value that is defined in
    /// HexTags only.
    /// </para>
    /// <para>
    /// The <b>collection</b> and <b>endCollection</b> syntax types are special delimiter
    /// tags that are used in IPP encoding to identify collections of data with
    /// members.
    /// </para>
    /// <para>
    /// These identifiers are used by the IPP message builder and the IPP attribute
    /// code to identify to which of six groups an attribute value syntax belongs.
    /// </para>
    /// <para>
    /// </para>
    /// <para>
    /// Keywords that are used in list-type attributes where they represent
    /// the names of saved settings, objects, etc are called saved names.  For example,
    /// the <b>document-format</b> attribute is a list attribute that defines
    /// the formats the printer supports.
    /// <para>
    /// Unlike a keyword type, attributes that use
    /// the uri syntax are saved so that references via a getter method
    /// will return the uri encoded for that syntax like it was saved.  Without
    /// this type of feature, it is impossible to get the printer to return it's
    /// current uri settings, and then use those name to set those values
    /// back possibly later.
    /// </para>
    /// <para>
    /// Keyword type syntax values, on the other hand, do not need to have builders that save
    /// them for later retrieval. They simply are what they are.  E.g. the keyword type
    /// syntax identified by <b>auto</b> means that this value must be set up to mean auto in the <b>setter</b>
    /// context, and auto is the value to retrieve from the context that references
    /// the keyword auto.
    /// </para>
    /// </para>
    /// <h3>
    /// Supported Operation Names
    /// </h3>
    /// <para>
    /// <ul
    /// >
    /// <li>Keyword</li>
    /// <li>Uri</li>
    /// <li>NameWithLanguage</li>
    /// <li>TextWithLanguage</li>
    /// <li>Text</li>
    /// <li>Name</li>
    /// <li>String</li>
    /// </ul>
    /// </para>
    /// 
    /// </summary>
    /// <seealso cref="IppGroup">Delimiter tags</seealso>
    ///  
    public class IppSyntax {
        /// <summary>
        /// The IPP value tag written on the wire for this syntax; equals compares on this alone.
        /// </summary>
        private byte tagValue; //Hex valued delimiter tag per value in certain cases
        private String name; //The syntax name

        /// <summary>
        /// Static registry filled by the private constructor; it holds every instance ever created,
        /// in creation order.
        /// </summary>
        private static ArrayList ippSyntaxList; //A list that contains each ipp syntax

        // -- Out of band value syntaxes
        public static readonly IppSyntax UNSUPPORTED;
        public static readonly IppSyntax DEFAULT;
        public static readonly IppSyntax UNKNOWN;
        public static readonly IppSyntax NO_VALUE;
        public static readonly IppSyntax NOT_SETTABLE;
		    public static readonly IppSyntax DELETE_ATTRIBUTE;
		    public static readonly IppSyntax ADMIN_DEFINE;

        // -- Integer syntax

		    public static readonly IppSyntax INTEGER;
        public static readonly IppSyntax BOOLEAN;
        public static readonly IppSyntax ENUM;

        // -- Octet string syntax

        public static readonly IppSyntax OCTET_STRING;

        // -- Date-time syntax   

		    public static readonly IppSyntax DATE_TIME;

        // -- Resolution syntax  

		    public static readonly IppSyntax RESOLUTION;

        // -- Range of integers syntax
        
		    public static readonly IppSyntax RANGE_OF_INTEGER;

        // -- Collection syntax
        
		    public static readonly IppSyntax COLLECTION;

        // -- Texts with language syntax (Special syntax used only in member attribute context)
        
		    public static readonly IppSyntax TEXT_WITH_LANGUAGE;

        // -- Names with language syntax (Special syntax used only in member attribute context)
		    public static readonly IppSyntax NAME_WITH_LANGUAGE;

        // -- Temporary end of collection syntax (Special syntax for end of collection tag used only mostly in header to set attribute context)
		    public static readonly IppSyntax END_COLLECTION;

        // -- Character string syntaxes

		    public static readonly IppSyntax TEXT_WITHOUT_LANGUAGE;
		    public static readonly IppSyntax NAME_WITHOUT_LANGUAGE;
		    public static readonly IppSyntax KEYWORD;
		    public static readonly IppSyntax URI;
		    public static readonly IppSyntax URI_SCHEME;
		    public static readonly IppSyntax CHARSET;
		    public static readonly IppSyntax NATURAL_LANGUAGE;
		    public static readonly IppSyntax MIME_MEDIA_TYPE;

        // Special 
		    public static readonly IppSyntax MEMBER_ATTR_NAME;

        //This static construct guarentees a complete listing of all
        //IPP syntaxes in a ArrayList inside this class.
        static IppSyntax() {
          // Must exist before the first instance below, because each constructor call adds itself
          // to this list.
          ippSyntaxList = new ArrayList();

          // Tags fall in blocks: 0x10 to 0x17 for out-of-band values, 0x21 to 0x23 for integer
          // types, 0x30 to 0x37 for octet-string types, and 0x41 to 0x4A for character-string
          // types. Adding a syntax means adding a field and one line here; the list picks it up
          // automatically.
          UNSUPPORTED = new IppSyntax(0x10, "unsupported");
          DEFAULT = new IppSyntax(0x11, "default");
          UNKNOWN = new IppSyntax(0x12, "unknown");
          NO_VALUE = new IppSyntax(0x13, "no value");
          NOT_SETTABLE = new IppSyntax(0x15, "not settable");
          DELETE_ATTRIBUTE = new IppSyntax(0x16, "delete attribute");
          ADMIN_DEFINE = new IppSyntax(0x17, "admin define");

          INTEGER = new IppSyntax(0x21, "integer");
          BOOLEAN = new IppSyntax(0x22, "boolean");
          ENUM = new IppSyntax(0x23, "enum");

          OCTET_STRING = new IppSyntax(0x30, "octetString");
          DATE_TIME = new IppSyntax(0x31, "dateTime");
          RESOLUTION = new IppSyntax(0x32, "resolution");
          RANGE_OF_INTEGER = new IppSyntax(0x33, "rangeOfInteger");
          COLLECTION = new IppSyntax(0x34, "collection");
          TEXT_WITH_LANGUAGE = new IppSyntax(0x35, "textWithLanguage");
          NAME_WITH_LANGUAGE = new IppSyntax(0x36, "nameWithLanguage");
          END_COLLECTION = new IppSyntax(0x37, "endCollection");

          TEXT_WITHOUT_LANGUAGE = new IppSyntax(0x41, "textWithoutLanguage");
          NAME_WITHOUT_LANGUAGE = new IppSyntax(0x42, "nameWithoutLanguage");
          KEYWORD = new IppSyntax(0x44, "keyword");
          URI = new IppSyntax(0x45, "uri");
          URI_SCHEME = new IppSyntax(0x46, "uriScheme");
          CHARSET = new IppSyntax(0x47, "charset");
          NATURAL_LANGUAGE = new IppSyntax(0x48, "naturalLanguage");
          MIME_MEDIA_TYPE = new IppSyntax(0x49, "mimeMediaType");
          MEMBER_ATTR_NAME = new IppSyntax(0x4A, "memberAttrName");
          // Done after the last instance. Since the constructor is private and only called above,
          // the list never grows afterwards.
          ippSyntaxList.TrimToSize();
        }

        private IppSyntax(byte tag, String name) {
            tagValue = tag;
            this.name = name;
            // Self-registration keeps the list complete: no instance can exist without being in
            // it.
            ippSyntaxList.Add(this);
        }
        
        /// <summary>
        /// 
        /// </summary>
        public byte Tag {
            get {
                return tagValue;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public String Name {
            get {
                return name;
            }
        }

		    /// <summary>
        /// Returns a copy of the list of all IPP syntaxes.
        /// </summary>
        public static ArrayList getIppSyntaxList() {
            // Shallow copy: callers may reorder or remove entries without touching the registry,
            // but they receive the shared IppSyntax instances.
            return (ArrayList)ippSyntaxList.Clone();
        }

        /// <summary>
        /// Compares the tag only; the name plays no part. A null target throws
        /// NullReferenceException.
        /// </summary>
        public bool equals(IppSyntax target) {
            if (Tag == target.Tag) {
                return true;
            }
            return false;
        }

        public override string ToString() {
            // Example: KEYWORD gives "keyword  0x44", with two spaces and a two-digit upper-case
            // hex tag.
            return Name + "  0x" + Tag.ToString("X2");
        }
    }
}
