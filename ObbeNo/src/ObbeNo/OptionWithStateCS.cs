/*
 * Pairs a ValueEnum option with a restricted flag and two button message strings. The factory
 * methods go through the four-argument constructor and leave the message they don't take as an
 * empty string. Compare checks two lists of these options position by position across all four
 * properties.
 */
using System;
using System.Collections.Generic;
using static ObbeNo.DataModelIdsClr;

namespace ObbeNo
{
    public class OptionWithStateCS
    {
        private ValueEnum _value;
        private bool _isRestricted;		//	Also known as "Grayed Out" or "DominatedRestrictedCapability" 
        /// <summary>
        /// Both messages start empty, so constructors that leave them out still give non-null
        /// strings, and Compare treats these as equal to messages set to empty.
        /// </summary>
        private string				_sInfoBtnMsg="";
        private string				_sCbrBtnMsg="";

        //-------------------------------------------------
        public OptionWithStateCS(ValueEnum value )
        {
            _value = value;
        }
        
        //-------------------------------------------------
        public OptionWithStateCS(ValueEnum value ,
            bool isRestricted )
        {
            _value = value;
            _isRestricted = isRestricted;
        }
        
        //-------------------------------------------------
        public static OptionWithStateCS CreateWithCbrBtnMsg( ValueEnum value ,
                                                        bool isRestricted ,
                                                        string sCbrBtnMsg )
        {
             // The info message is passed empty, so only the CbrBtnMsg is set.
             return new OptionWithStateCS( value, isRestricted, "", sCbrBtnMsg );
        }
        
        //-------------------------------------------------
        public static OptionWithStateCS CreateWithInfoBtnMsg( ValueEnum value ,
                                                            bool isRestricted ,
                                                            string sInfoBtnMsg )
        {
            return new OptionWithStateCS( value, isRestricted, sInfoBtnMsg, "" );
        }
        
        //-------------------------------------------------
        public OptionWithStateCS(ValueEnum value, 
            bool isRestricted ,
            string		sInfoBtnMsg,
            string		sCbrBtnMsg)
        {
            _value = value;
            _isRestricted = isRestricted;
            _sInfoBtnMsg = sInfoBtnMsg;
            _sCbrBtnMsg = sCbrBtnMsg;
        }
        
        #region Properties
        //-------------------------------------------------
        public bool IsRestricted { get { return _isRestricted; } set { _isRestricted = value; } }
        public ValueEnum Value { get { return _value; } }
        public string InfoBtnMsg  { get { return _sInfoBtnMsg;} }
        public string CbrBtnMsg   { get { return _sCbrBtnMsg;} }
        #endregion
        
        #region Utility
        //-------------------------------------------------
        public static bool Compare(List<OptionWithStateCS> list1, List<OptionWithStateCS> list2)
        {
            // Two null lists count as equal, and one null with one non-null as unequal. Order
            // matters, so [A, B] and [B, A] differ.
            if (list1 != null && list2 != null)
            {
                // to make code shorter
                int nListCount = list1.Count;
                
                // Differing counts end the check early, which also keeps the indexing below within
                // list2's range.
                if(nListCount != list2.Count)
                    return false;
                
                for (int i = 0; i < nListCount; i++)
                {
                    // The != operator on string compares content, so separately built messages
                    // with the same text match.
                    if (list1[i].Value != list2[i].Value ||
                        list1[i].IsRestricted != list2[i].IsRestricted ||
                        list1[i].InfoBtnMsg != list2[i].InfoBtnMsg ||
                        list1[i].CbrBtnMsg != list2[i].CbrBtnMsg)
                        return false;
                }
                return true;
            }
            else
                return (list1 == null && list2 == null);
        }
        #endregion
    }
}
