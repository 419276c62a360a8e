using System;

namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps {
    /// <summary>
    /// The shape of an attribute's value list, as IppAttribute.getType() reports it: no value, one
    /// value, one collection, or a set of values of one syntax, of mixed syntaxes or of collections.
    /// </summary>
    public class AttributeType {
        private short tagValue;
        private String name;

        public static readonly AttributeType EMPTY = new AttributeType(0, "empty");
        public static readonly AttributeType SINGLE = new AttributeType(1, "single");
        public static readonly AttributeType COLLECTION = new AttributeType(2, "collection");
        public static readonly AttributeType ONE_SET_OF_SINGLE = new AttributeType(3, "1setOf");
        public static readonly AttributeType ONE_SET_OF_MIXED = new AttributeType(4, "1setOf mixed");
        public static readonly AttributeType ONE_SET_OF_COLLECTION = new AttributeType(5, "1setOf collection");

        private AttributeType(short tag, String name) {
            tagValue = tag;
            this.name = name;
        }

        public short Tag {
            get { return tagValue; }
        }

        public bool equals(AttributeType target) {
            return Tag == target.Tag;
        }

        public override string ToString() {
            return name;
        }
    }
}
