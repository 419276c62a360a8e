/*
 * Formats IPP requests, responses and attribute groups as indented text on a stream. It also
 * provides a blocking delay timer and helpers that build and edit operation attribute groups.
 * DataOutputWriter walks the groups of a request or response in a fixed order. For each group it
 * creates a fresh OutputState that tracks nesting depth and display mode, while
 * printAttributeGroup and printAttributeContents call each other to descend into collection
 * values. Numeric values of operations-supported and the finishings attributes are printed with a
 * name looked up in a switch table. IppPrinterUtils builds attribute values through one static
 * value element factory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps;
using Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppData;

namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppUtil {
    //=========================================
    /// <summary>
    /// Print all the IPP data of an IPP operation request or an operation response.
    /// The output is written to a stream or to a file.
    /// </summary>
    /// 
    public class DataOutputWriter : iDataOutputWriter {
		/// <summary>
		/// Target of every print method. It is set by whichever constructor ran, and close()
		/// flushes, closes and disposes it.
		/// </summary>
		private System.IO.Stream ps;
		/// <summary>
		/// Path passed to the file constructor; it stays null when a stream constructor was used.
		/// </summary>
		private string file = null;
		/// <summary>
		/// Display modes for printContent. NAME_ONLY prints each attribute on one line, and
		/// NAME_AND_VALUE prints its type, value count and every value. OutputState treats any
		/// number other than 1 like NAME_ONLY.
		/// </summary>
		public const int NAME_ONLY = 0;
		public const int NAME_AND_VALUE = 1;
		/// <summary>
		/// Compared against group info, group names and the strings passed to the lookup tables.
		/// </summary>
		public const string EMPTY_STRING = "";
		//
		private const string DASH_BAR_60 =
          "------------------------------------------------------------";

		/// <summary>
		/// The internal class to keep track of output state variables:
		/// + groupOpenCount - the nested level
		/// + oneSetOfCount - the nested 1setOf collection attributes
		/// + displayContent - the display mode
		/// </summary>
		private class OutputState {
			/// <summary>
			/// Starts true, so a state whose display content was never set lists names only.
			/// </summary>
			private bool nameOnly = true;
			/// <summary>
			/// Nesting depth of the collections being printed; 0 is the top-level group. It also
			/// indexes spaces, so only depths 0 to 5 have an indent string.
			/// </summary>
			private int groupOpenCount = 0;
			/// <summary>
			/// Number of 1setOf collection attributes still open. It indexes
			/// colCountWhenSetOfOpened, and incOneSetOfCount writes only slots 1 to 24.
			/// </summary>
			private int oneSetOfCount = 0;
			private int displayContent;
			private string groupInfo = "";
			/// <summary>
			/// For each open 1setOf level, records the group depth at which it was opened, so
			/// oneSetOfFinished can tell when printing has returned to that depth.
			/// </summary>
			private int[] colCountWhenSetOfOpened = new int[25];
			//
			// string to set indentation of output.
			private string[] spaces = { "|",
				                          "|  |",
				                          "|  |  |",
				                          "|  |  |  |",
				                          "|  |  |  |  |",
				                          "|  |  |  |  |  |" };

			/// <summary>
			/// Only mode 1 turns on value printing; 0, 2 and any other number keep name-only
			/// output, while the raw number is still kept in displayContent.
			/// </summary>
			public void setDisplayContent(int displayContent) {
				this.displayContent = displayContent;

				switch (displayContent) {
					case 0:
						nameOnly = true;
						break;
					case 1:
						nameOnly = false;
						break;
					case 2:
						nameOnly = true;
						break;
					default:
						nameOnly = true;
						break;
				}
			}

			public int getDisplayContent() {
				return displayContent;
			}

			/// <summary>
			/// Returns the prefix for the current depth, e.g. depth 2 gives "|  |  |". Each deeper
			/// level adds one more bar column.
			/// </summary>
			public string indent() {
				return spaces[groupOpenCount];
			}

			public int getGroupOpenCount() {
				return groupOpenCount;
			}

			/// <summary>
			/// printAttributeContents calls this just before descending into a collection value,
			/// and decGroupOpenCount must follow once it returns to keep indent() aligned.
			/// </summary>
			public void incGroupOpenCount() {
				groupOpenCount++;
			}

			public void decGroupOpenCount() {
				groupOpenCount--;
			}

			public bool displayNameOnly() {
				return nameOnly;
			}

			public void setAttrDisplayMode(bool mode) {
				nameOnly = mode;
			}

			public int OneSetOfCount() {
				return oneSetOfCount;
			}

			/// <summary>
			/// Increments first and then stores the current depth, so the first open 1setOf uses
			/// slot 1 and slot 0 is never written.
			/// </summary>
			public void incOneSetOfCount() {
				oneSetOfCount++;
				colCountWhenSetOfOpened[oneSetOfCount] = getGroupOpenCount();
			}

			public void decOneSetOfCount() {
				oneSetOfCount--;
			}

			/// <summary>
			/// True once the depth is back where the latest 1setOf opened. For example, a 1setOf
			/// opened at depth 0 is finished after its member collections, printed at depth 1,
			/// return to depth 0.
			/// </summary>
			public Boolean oneSetOfFinished() {
				if (getGroupOpenCount() == colCountWhenSetOfOpened[oneSetOfCount]) {
					return true;
				} else {
					return false;
				}
			}

			/// <summary>
			/// Text that printAttributeGroup shows in the top-level header instead of the group
			/// name; an empty string means the name is used.
			/// </summary>
			public void setGroupInfo(string info) {
				groupInfo = info;
			}
			public string getGroupInfo() {
				return groupInfo;
			}
		}
		//=======================================================
		#region MINE

		/// <summary>
		/// Creates a DataOutputWriter that writes to a output stream.
		/// </summary>
		/// 
		public DataOutputWriter(System.IO.Stream printStream) {
			// The stream is used as given; this writer does not create it, but close() will still
			// close and dispose it.
			ps = printStream;
		}

		/// <summary>
		/// Creates a DataOutputWriter that writes to a memory stream.
		/// </summary>
		/// 
		public DataOutputWriter(System.IO.MemoryStream outputStream) {
			try {
				ps = outputStream;
			} catch (System.Exception ex) {
				Console.WriteLine(ex.Message);
			}
		}

        /// <summary>
        /// Creates a DataOutputWriter that writes to a file.
        /// </summary>
        ///         
        public DataOutputWriter(string file) {
            try {
                // FileMode.Create creates the file or truncates an existing one. If opening fails,
                // the message goes to the console and ps stays null.
                this.file = file;
                ps = new System.IO.FileStream(file, System.IO.FileMode.Create, System.IO.FileAccess.Write);
            } catch (Exception ex) {
                System.Console.WriteLine(ex.Message);
            }
        }

		/// <summary>
		/// Prints the contents of an operation request.
		/// Prints to the Output stream which is used to initiate DataOutputWriter object.
		/// </summary>
		/// <param name="operationRequest"></param>
		public void printRequest(IppOps.OperationRequest operationRequest) {
			// Requests always print names together with values.
			int displayMode = DataOutputWriter.NAME_AND_VALUE;

			Extension.println(ps, "IPP REQUEST BEGIN");

			// Operation attributes print first, then job template attributes. A null group is
			// skipped and prints nothing.
			IppOps.iAttributeGroup group = operationRequest.OperationAttrGroup;

			if (group != null) {
				printContent(group, displayMode);
			}

			group = operationRequest.JobTemplateAttrGroup;

			if (group != null) {
				printContent(group, displayMode);
			}

			Extension.println(ps, "IPP REQUEST END");
		}

		/// <summary>
		/// Prints the contents of an operation response
		/// Prints to the Output stream which is used to initiate DataOutputWriter object.
		/// </summary>
		/// <param name="operationResponse"></param>
		public void printResponse(IppOps.iOperationResponse operationResponse) {
			int displayMode = DataOutputWriter.NAME_AND_VALUE;

			Extension.println(ps, "IPP RESPONSE BEGIN");

			// The status code comes before any group, so it leads the dump.
			Extension.println(ps, "STATUS: " + operationResponse.IppStatusCode.ToString());

			IppOps.iAttributeGroup group = operationResponse.OperationAttributeGroup;
			if (group != null) {
				printContent(group, displayMode);
			}

			group = operationResponse.PrinterAttributeGroup;
			if (group != null) {
				printContent(group, displayMode);
			}

			// Job groups form a set, and each member is printed in index order as its own
			// top-level group with its own header.
			IppOps.iAttrGroupSet groupSet = operationResponse.JobGroup;
			if (groupSet != null) {
				for (int i = 0; i < groupSet.size(); i++) {
					group = groupSet.getAttrGroup(i);
					printContent(group, displayMode);
				}
			}

			// Unsupported attributes come last, after all job groups.
			group = operationResponse.UnsupportedAttributeGroup;
			if (group != null) {
				printContent(group, displayMode);
			}

			Extension.println(ps, "IPP RESPONSE END");
		}

        /// <summary>
        /// Prints AttributeGroup using the given display mode.
        /// </summary>
        /// <param name="attributeGroup"></param>
        /// <param name="content">Display mode to choose attributes only, or to print attr and values</param>
        public void printContent(IppOps.iAttributeGroup attributeGroup, int content) {
			printContent(attributeGroup, content, null);
		}

		/// <summary>
		/// Prints AttributeGroup using the given display mode; the optional info
		/// replaces the group name in the header.
		/// </summary>
		/// <param name="attributeGroup"></param>
		/// <param name="content"></param>
		/// <param name="info"></param>
		public void printContent(IppOps.iAttributeGroup attributeGroup, int content, string info) {
			// A fresh state for each call resets depth and 1setOf counters, so every group starts
			// at depth 0 and gets the header block.
			OutputState outputState = new OutputState();
			outputState.setDisplayContent(content);
			// A null info leaves group info empty, so the header shows the group's own name.
			if (info != null) {
				outputState.setGroupInfo(info);
			}

			printAttributeGroup(attributeGroup, outputState);
		}

		/// <summary>
		/// Prints the names of attributes in the given attribute group.
		/// </summary>
		/// <param name="attributeGroup"></param>
		public void printAttributeNameList(IppOps.iAttributeGroup attributeGroup) {
			Extension.println(ps);
			Extension.println(ps, DASH_BAR_60);

			// The header uses the group's ToString, followed by the name list. The group must not
			// be null, because its names are read next.
			Extension.println(ps, "Attribute Group Type = " + attributeGroup?.ToString());

			string[] attrNames = attributeGroup.getListOfAttributeNames();
			int attrCount = attrNames.Length;

			Extension.println(ps, "Attr List size = " + attrCount.ToString());

			for (int i = 0; i < attrCount; i++) {
				Extension.println(ps, " - " + attrNames[i]);
			}

			Extension.println(ps, DASH_BAR_60);
			Extension.println(ps);

		}

		/// <summary>
		/// Prints a string.
		/// </summary>
		/// <param name="s"></param>
		public void print(string s) {
			Extension.print(ps, s);
		}

		/// <summary>
		/// Prints an integer.
		/// </summary>
		/// <param name="i"></param>
		public void print(int i) {
			Extension.print(ps, i);
		}

		/// <summary>
		/// Prints a new line.
		/// </summary>
		public void println() {
			Extension.println(ps);
		}

		/// <summary>
		/// Prints a new line.
		/// </summary>
		/// <param name="s"></param>
		public void println(string s) {
			Extension.println(ps, s);
		}

		/// <summary>
		/// Prints a new line.
		/// </summary>
		/// <param name="i"></param>
		public void println(int i) {
			Extension.println(ps, i);
		}

		/// <summary>
		/// Flushes the buffer.
		/// </summary>
		public void flush() {
			// Pushes bytes buffered by ps to its underlying target without closing it.
			ps.Flush();
		}

		/// <summary>
		/// Flushes and closes the stream.
		/// </summary>
		public void close() {
			// Flushes before closing so buffered output reaches the target. A failure is written
			// to the stream only if the stream can still be written.
			try {
				if (ps != null) {
					ps.Flush();
				}

				if (ps != null) {
					ps.Close();
					ps.Dispose();
					GC.SuppressFinalize(ps);
				}
			} catch (Exception ex) {
				if ((ps != null) && ps.CanWrite) {
					Extension.println(ps, ex.Message);
				}
			}
		}
        #endregion MINE

        //getOpName
		private string getOpName(string opStr) {
			// Maps an operations-supported value, given as a decimal string, to an operation name.
			// Empty input is returned as is. Text that does not parse prints the parse error to ps
			// and leaves opval at 0, which falls to the default, like 1, 15 and numbers above 18,
			// and yields an empty name.
			string opname = "dummy";

			if (opStr == EMPTY_STRING) {
				opname = opStr;
				return opname;
			}

			int opval = 0;
			try {
				// Int32.Parse throws on non-numeric text and on values outside the int range.
				opval = Int32.Parse(opStr);
			} catch ( Exception ex) {
				Extension.println(ps, ex.Message);
			}

			switch (opval) {
				case 2:
					opname = "Print-Job";
					break;
				case 3:
					opname = "Print-URI";
					break;
				case 4:
					opname = "Validate-Job";
					break;
				case 5:
					opname = "Create-Job";
					break;
				case 6:
					opname = "Send-Document";
					break;
				case 7:
					opname = "Send-URI";
					break;
				case 8:
					opname = "Cancel-Job";
					break;
				case 9:
					opname = "Get-Job-Attributes";
					break;
				case 10:
					opname = "Get-Jobs";
					break;
				case 11:
					opname = "Get-Printer-Attributes";
					break;
				case 12:
					opname = "Hold-Job";
					break;
                case 13:
                    opname = "Release-Job";
                    break;
                case 14:
                    opname = "Restart-Job"; //restart
                    break;
                case 16:
                    opname = "Pause-Printer";
                    break;
                case 17:
                    opname = "Resume-Printer";
                    break;
                case 18:
                    opname = "Purge-Jobs";
                    break;
                default:
					opname = EMPTY_STRING;
					break;
			}

			return opname;
		}

		/// <summary>
		/// Maps a finishings value string to a finishing name. Empty or single-space input is
		/// returned unchanged. Text that fails to parse prints the error and becomes 0, which the
		/// default case renders as "RESERVED: 0".
		/// </summary>
		private string getFinishingName(string finishStr) {
			string opname = "dummy";

			if ((finishStr == EMPTY_STRING) || (finishStr == " ")) {
				opname = finishStr;
				return opname;
			}

			int finishval = 0;
			try {
				finishval = Int32.Parse(finishStr);
			} catch ( Exception ex) {
				Extension.println(ps, ex.Message);
			}

			// Several cases pair a value with that value plus 100, or plus 30 for 220 to 223, and
			// share one name; a comparison on the larger value then adds a suffix.
			switch (finishval) {

				case 3:
					opname = "none";
					break;
				case 4:
					opname = "staple";
					break;
				case 5:
					opname = "punch";
					break;
				case 6:
					opname = "cover";
					break;
				case 7:
					opname = "bind";
					break;
				case 8:
					opname = "staddle-stitch";
					break;
				case 9:
					opname = "edge-stitch";
					break;
				case 10:
					opname = "fold";
					break;
				case 11:
					opname = "trim";
					break;
				case 12:
					opname = "bale";
					break;
				case 13:
					opname = "booklet-maker";
					break;
				case 14:
					opname = "jog-offset";
					break;
				// Case 20 gives "staple-top-left", while case 120 passes finishval > 100 and gives
				// "staple-top-left-rel". Every paired case below 200 uses the same test.
				case 20:
				case 120:
                    opname = "staple-top-left";
                    if (finishval > 100) { opname += "-rel"; }
                    break;
				case 21:
				case 121:
                    opname = "staple-bottom-left";
                    if (finishval > 100) { opname += "-rel";}
					break;
				case 22:
				case 122:
                    opname = "staple-top-right";
                    if (finishval > 100) { opname += "-rel"; }
					break;
				case 23:
				case 123:
                    opname = "staple-bottom-right";
                    if (finishval > 100) { opname += "-rel";}
					break;
				case 24:
				case 124:
                    opname = "edge-stitch-left";
                    if (finishval > 100) { opname += "-rel"; }
					break;
				case 25:
				case 125:
                    opname = "edge-stitch-top";
                    if (finishval > 100) { opname += "-rel"; }
					break;
				case 26:
				case 126:
                    opname = "edge-stitch-right";
                    if (finishval > 100) { opname += "-rel"; }
					break;
				case 27:
				case 127:
                    opname = "edge-stitch-bottom";
                    if (finishval > 100) { opname += "-rel"; }
					break;
				case 28:
				case 128:
                    opname = "staple-dual-left";
                    if (finishval > 100) { opname += "-rel"; }
					break;
				case 29:
				case 129:
                    opname = "staple-dual-top";
                    if (finishval > 100) { opname += "-rel"; }
					break;
				case 30:
				case 130:
                    opname = "staple-dual-right";
                    if (finishval > 100) { opname += "-rel"; }
					break;
				case 31:
				case 131:
                    opname = "staple-dual-bottom";
                    if (finishval > 100) { opname += "-rel"; }
					break;
				case 32:
				case 132:
                    opname = "staple-single-center-left";
                    if (finishval > 100) { opname += "-rel"; }
					break;
				case 33:
				case 133:
                    opname = "staple-single-center-top";
                    if (finishval > 100) { opname += "-rel"; }
					break;
				case 34:
				case 134:
                    opname = "staple-single-center-right";
                    if (finishval > 100) { opname += "-rel"; }
					break;
				case 35:
				case 135:
                    opname = "staple-single-center-bottom";
                    if (finishval > 100) { opname += "-rel"; }
					break;
				case 36:
					opname = "staple-3-left";
					break;
				case 37:
					opname = "staple-3-top";
					break;
				case 38:
					opname = "staple-3-right";
					break;
				case 39:
					opname = "staple-3-bottom";
					break;
				case 40:
					opname = "staple-4-left";
					break;
				case 41:
					opname = "staple-4-top";
					break;
				case 42:
					opname = "staple-4-right";
					break;
				case 43:
					opname = "staple-4-bottom";
					break;
				case 44:
					opname = "staple-multiple-left";
					break;
				case 45:
					opname = "staple-multiple-top";
					break;
				case 46:
					opname = "staple-multiple-right";
					break;
				case 47:
					opname = "staple-multiple-bottom";
					break;
				case 50:
				case 150:
                    opname = "bind-left";
                    if (finishval > 100) { opname += "-rel";}
					break;
				case 51:
				case 151:
                    opname = "bind-top";
                    if (finishval > 100) { opname += "-rel";}
					break;
				case 52:
				case 152:
                    opname = "bind-right";
                    if (finishval > 100) { opname += "-rel";}
					break;
				case 53:
				case 153:
                    opname = "bind-bottom";
                    if (finishval > 100) { opname += "-rel";}
					break;
				case 54:
				case 154:
                    opname = "tape-bind-left";
                    if (finishval > 100) { opname += "-rel";}
					break;
				case 55:
				case 155:
                    opname = "tape-bind-top";
                    if (finishval > 100) { opname += "-rel";}
					break;
				case 56:
				case 156:
                    opname = "tape-bind-right";
                    if (finishval > 100) { opname += "-rel";}
					break;
				case 57:
				case 157:
                    opname = "tape-bind-bottom";
                    if (finishval > 100) { opname += "-rel";}
					break;
				case 58:
				case 158:
                    opname = "perfect-bind-left";
                    if (finishval > 100) { opname += "-rel";}
					break;
				case 59:
				case 159:
                    opname = "perfect-bind-top";
                    if (finishval > 100) { opname += "-rel";}
					break;
				case 60:
				case 160:
                    opname = "perfect-bind-right";
                    if (finishval > 100) { opname += "-rel";}
					break;
				case 61:
				case 161:
                    opname = "perfect-bind-bottom";
                    if (finishval > 100) { opname += "-rel";}
					break;
				case 90:
				case 91:
				case 92:
					// The hole count is finishval minus 88: 90 gives punch-2-hole, 91 gives
					// punch-3-hole and 92 gives punch-4-hole.
					opname = "punch-" + (finishval - 88) + "-hole";
					break;
				case 93:
					opname = "punch-left";
					break;
				case 94:
					opname = "punch-top";
					break;
				case 95:
					opname = "punch-right";
					break;
				case 96:
					opname = "punch-bottom";
					break;
				case 97:
				case 101:
				case 105:
					// Values four apart share an edge, and the hole count is 2 plus the number of
					// steps. So 97 gives punch-2-hole-left, 101 gives 2 + 4 / 4 = 3
					// (punch-3-hole-left) and 105 gives punch-4-hole-left. The next three cases
					// apply the same formula from 98, 99 and 100.
					opname = "punch-" + (2 + (finishval - 97) / 4) + "-hole-left";
					break;
				case 98:
				case 102:
				case 106:
					opname = "punch-" + (2 + (finishval - 98) / 4) + "-hole-top";
					break;
				case 99:
				case 103:
				case 107:
					opname = "punch-" + (2 + (finishval - 99) / 4) + "-hole-right";
					break;
				case 100:
				case 104:
				case 108:
					opname = "punch-" + (2 + (finishval - 100) / 4) + "-hole-bottom";
					break;
				case 109:
					opname = "punch-5-hole";
					break;
				case 110:
					opname = "booklet-fold-staple";
					break;
				case 111:
					opname = "fold-bi-short-edge-n-sheet-convex";
					break;
				case 113:
					opname = "fold-bi-short-edge-n-sheet-concave";
					break;
				// 220 to 223 give the plain five-hole names, while 250 to 253 pass finishval > 249
				// and get "-na"; e.g. 250 gives punch-5-hole-left-na.
				case 220:
				case 250:
                    opname = "punch-5-hole-left";
                    if (finishval > 249) { opname += "-na";}
					break;
				case 221:
				case 251:
                    opname = "punch-5-hole-top";
                    if (finishval > 249) { opname += "-na";}
					break;
				case 222:
				case 252:
                    opname = "punch-5-hole-right";
                    if (finishval > 249) { opname += "-na";}
					break;
				case 223:
				case 253:
                    opname = "punch-5-hole-bottom";
                    if (finishval > 249) { opname += "-na";}
					break;
				case 224:
					opname = "punch-2-hole-na";
					break;
				case 225:
					opname = "punch-2-hole-left-na";
					break;
				case 226:
					opname = "punch-2-hole-top-na";
					break;
				case 227:
					opname = "punch-2-hole-right-na";
					break;
				case 228:
					opname = "punch-2-hole-bottom-na";
					break;
				case 229:
					opname = "punch-2-hole-eu";
					break;
				case 230:
					opname = "punch-2-hole-left-eu";
					break;
				case 231:
					opname = "punch-2-hole-top-eu";
					break;
				case 232:
					opname = "punch-2-hole-right-eu";
					break;
				case 233:
					opname = "punch-2-hole-bottom-eu";
					break;
				case 234:
					opname = "punch-3-hole-na";
					break;
				case 235:
					opname = "punch-3-hole-left-na";
					break;
				case 236:
					opname = "punch-3-hole-top-na";
					break;
				case 237:
					opname = "punch-3-hole-right-na";
					break;
				case 238:
					opname = "punch-3-hole-bottom-na";
					break;
				case 239:
					opname = "punch-4-hole-eu";
					break;
				case 240:
					opname = "punch-4-hole-left-eu";
					break;
				case 241:
					opname = "punch-4-hole-top-eu";
					break;
				case 242:
					opname = "punch-4-hole-right-eu";
					break;
				case 243:
					opname = "punch-4-hole-bottom-eu";
					break;
				case 244:
					opname = "punch-4-hole-swedish";
					break;
				case 245:
					opname = "punch-4-hole-left-swedish";
					break;
				case 246:
					opname = "punch-4-hole-top-swedish";
					break;
				case 247:
					opname = "punch-4-hole-right-swedish";
					break;
				case 248:
					opname = "punch-4-hole-bottom-swedish";
					break;
				case 249:
					opname = "punch-5-hole-na";
					break;
				case 254:
					opname = "coil-punch-left";
					break;
				case 255:
					opname = "coil-punch-top";
					break;
				case 256:
					opname = "coil-punch-right";
					break;
				case 257:
					opname = "coil-punch-bottom";
					break;
				case 1000:
					opname = "fold-c-short-edge-bottom-in-thirds-single-sheet-concave";
					break;
				case 1001:
					opname = "fold-z-short-edge-in-thirds-single-sheet-concave";
					break;
				case 1002:
					opname = "fold-z-short-edge-top-variable-single-sheet-concave";
					break;
				case 1003:
					opname = "fold-bi-short-edge-single-sheet-concave";
					break;
				case 1004:
					opname = "fold-bi-short-edge-single-sheet-convex";
					break;
				case 1005:
					opname = "fold-c-short-edge-bottom-in-thirds-single-sheet-convex";
					break;
				case 1006:
					opname = "fold-c-short-edge-top-in-thirds-single-sheet-concave";
					break;
				case 1007:
					opname = "fold-c-short-edge-top-in-thirds-single-sheet-convex";
					break;
				case 1008:
					opname = "fold-z-short-edge-top-in-half-single-sheet-concave";
					break;
				case 1009:
					opname = "fold-z-short-edge-top-in-half-single-sheet-convex";
					break;
				case 1010:
					opname = "fold-z-short-edge-bottom-in-half-single-sheet-concave";
					break;
				case 1011:
					opname = "fold-z-short-edge-bottom-in-half-single-sheet-convex";
					break;
				case 1012:
					opname = "fold-z-short-edge-in-thirds-single-sheet-convex";
					break;
				case 1013:
					opname = "fold-z-short-edge-top-variable-single-sheet-convex";
					break;
				case 1014:
					opname = "fold-z-short-edge-bottom-variable-single-sheet-concave";
					break;
				case 1015:
					opname = "fold-z-short-edge-bottom-variable-single-sheet-convex";
					break;
				// Unlisted numbers, including 0 from a failed parse, are shown with the number
				// itself, e.g. 112 gives "RESERVED: 112".
				default:
                    opname = "RESERVED: " + finishval;
					break;
			}

			return opname;
		}

        /// <summary>
        /// Prints one group, either a top-level group or the member group of a collection value.
        /// The header block appears only at depth 0; nested groups print just their attributes,
        /// indented by depth, then an end marker.
        /// </summary>
        private void printAttributeGroup(IppOps.iAttributeGroup attributeGroup, OutputState outputState) {
            string groupName = attributeGroup.Name;
            if (outputState.getGroupOpenCount() == 0) {
                Extension.println(ps, outputState.indent() + DASH_BAR_60);
                // Group info set by printContent overrides the group name in the header.
                if (outputState.getGroupInfo().Equals(EMPTY_STRING)) {
                    if (!groupName.Equals(EMPTY_STRING)) {
                        Extension.println(ps, outputState.indent() + "   Attr Group Name = " + groupName);
                    } else {
                        Extension.println(ps, outputState.indent() + "   Attr Group has no name");
                    }
                } else {
                    Extension.println(ps, outputState.indent() + "   " + outputState.getGroupInfo());
                }
                Extension.println(ps, outputState.indent() + "   Attr Group size = " + attributeGroup.size());
                Extension.println(ps);
            }

            IppOps.iSimpleIterator attrIter = attributeGroup.iterator();
            int icnt = 0;
            while (attrIter.hasNext()) {
                icnt++;
                
                // In name-only mode the attribute's own ToString is printed after a dash.
                // Otherwise printAttributeContents prints it in full, recursing into any
                // collection values, and a bare indent line follows as a separator.
                if (outputState.displayNameOnly()) {
                    Extension.println(ps, outputState.indent() + "-" + (IppOps.iAttribute) attrIter.next());
                } else {
                    printAttributeContents(((IppOps.iAttribute)attrIter.next()), outputState);
                    Extension.println(ps, outputState.indent());
                }
            }

            string endOfStr = null;

            // Print end of collection, if called for a collection value
            if (outputState.getGroupOpenCount() == 0) {
                // At depth 0 the end line names the group through its ToString. Nested groups are
                // collection members, so they end with a collection marker at the current indent.
                endOfStr = "-(End of " + attributeGroup + " Group)";
            } else {
                endOfStr = "-(End of Collection)";
            }

            Extension.println(ps, outputState.indent() + endOfStr);
            return;
        }

        /// <summary>
        /// Prints an attribute's name, type and value count, then each value. For collection values
        /// it descends one level into the member group, which calls back into printAttributeGroup.
        /// A null attribute prints nothing.
        /// </summary>
        void printAttributeContents(IppOps.iAttribute attr, OutputState outputState) {
			if (attr == null) { return; }

			string name = attr.Name;
			int attrValueCount = attr.AttributeValue.size();    
			IppOps.AttributeType attrType = attr.getType();

			// print the attr name
			Extension.println(ps, outputState.indent() + "-" + name);

			// print attr type and # of values
			Extension.print(ps, outputState.indent() + "  |-Type = " + attrType?.ToString());

			// A 1setOf collection attribute reports its values as collections and opens a 1setOf
			// level, recorded at the current depth.
			if (attrType.equals(IppOps.AttributeType.ONE_SET_OF_COLLECTION)) {
				Extension.println(ps, " (" + attrValueCount.ToString() + " Collections)");
				outputState.incOneSetOfCount();
			} else {
				Extension.println(ps, " (" + attrValueCount.ToString() + " Elements)");
			}

			// print all values of attribute
			IppOps.iSimpleIterator ite = attr.AttributeValue.iterator();
			IppOps.iValueElement val = null;

			while (ite.hasNext()) {
				val = (IppOps.iValueElement) ite.next();
				// Collection values print only a marker line here; their members follow through
				// the recursion below.
				if (val.Syntax.equals(IppSyntax.COLLECTION)) {
					Extension.println(ps, outputState.indent() + "  |-this " + val.Syntax.Name + " " + val.getStringValue());
					Extension.println(ps, outputState.indent() + "  |");
				} else if (name.Equals("operations-supported")) {
					// For operations-supported the numeric value is also shown with its name, e.g.
					// Val = 2 Name = Print-Job.
					Extension.println(ps, outputState.indent() + "  |-" + val.Syntax.Name + "   Val = " + val.getStringValue() + " Name = " + getOpName(val.getStringValue()));
				} else if (name.Equals("finishings-supported") || name.Equals("finishings-ready")) {
					// Both finishings attributes share the finishings table, e.g. Val = 121 gives
					// Name = staple-bottom-left-rel.
					Extension.println(ps, outputState.indent() + "  |-" + val.Syntax.Name + "   Val = " + val.getStringValue() + " Name = " + getFinishingName(val.getStringValue()));
				} else {
					Extension.println(ps, outputState.indent() + "  |-" + val.Syntax.Name + "   Val = " + val.getStringValue());
				}

				// If value holds a collection value, print collection content
				if (val.Syntax.equals(IppSyntax.COLLECTION)) {
					// Depth goes up before the recursive call, so nested lines get one more bar
					// column and no header block. It must come back down afterwards, or later
					// siblings print at the wrong indent.
					outputState.incGroupOpenCount();
					IppOps.iAttributeGroup collectAttrGroup = ((IppOps.iCollectionValue) val).AttributeGroup;
					printAttributeGroup(collectAttrGroup, outputState);
					outputState.decGroupOpenCount();
				}
			}

            // Closes the latest 1setOf level only when printing is back at the depth where it
            // opened; attributes printed at deeper depths leave it open.
            if (outputState.OneSetOfCount() > 0)
            {	
				if (outputState.oneSetOfFinished()) {
					outputState.decOneSetOfCount();
				}
			}

			return;
		}

	}


    //=================================================================
    /// <summary>
    /// Start and stop a timer.
    /// </summary> 
    /// 
    public class DelayTimer {
        /// <summary>
        /// Static, so every DelayTimer instance shares one System.Timers.Timer and its interval.
        /// </summary>
        private static System.Timers.Timer sysTimer = new System.Timers.Timer();
        /// <summary>
        /// Volatile, so the busy loop in start sees the change made by the timer's thread-pool
        /// thread or by done().
        /// </summary>
        private volatile bool timeIsNotUp = true;


        /// <summary>
        /// Blocks the calling thread until the interval, in milliseconds, has elapsed or done() is
        /// called. The handler is attached for each call and removed afterwards. Removal works
        /// because delegates to the same method on the same instance compare equal.
        /// </summary>
        public void start(int timeInterval) {
            // Allow the timer to execute once for a given interval of time            
            timeIsNotUp = true;
            // Setup timer and associated event handler.
            sysTimer.Interval = timeInterval;
			sysTimer.Elapsed += new System.Timers.ElapsedEventHandler (sysTimer_Elapsed);
			sysTimer.Start();

            //Wait for timer to timeout
            do {} while (timeIsNotUp);          
            // Stops the timer before detaching the handler, since System.Timers.Timer repeats by
            // default.
            sysTimer.Stop();
            sysTimer.Elapsed -= new System.Timers.ElapsedEventHandler (sysTimer_Elapsed);
        }

        private void sysTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e) {
            done();
        }

        /// <summary>
        /// Ends a wait in start early, and can be called from another thread.
        /// </summary>
        internal void done() {
            timeIsNotUp = false;
        }
    } //class

    //==========================================
    /// <summary>
    /// This class provides a set of methods that create groups of attributes that may be needed for IPP operations to Printers.
    /// </summary>
    /// 
    public class IppPrinterUtils {

		/// <summary>
		/// Returns the shared value element factory.
		/// </summary>
		/// 
		internal static IppOps.iValueElementFactory getValueElementFactory() {
			// The static field initialiser creates the factory before any static method here runs,
			// so callers get the same instance each time.
			return veFactory;
		}

		/// <summary>
		/// Creates an operation attribute group for the given charset, language and printer uri.
		/// </summary>
		/// 
		public static IppOps.iAttributeGroup createOperationAttrGroup (string charset, string naturalLang, string printerUri) {
			// Passes no requesting user or job name, so those attributes are left out.
			return createOperationAttrGroup(charset, naturalLang, printerUri, null, null);
		}

		/// <summary>
		/// Creates an operation attribute group for the given attribute values.
		/// </summary>
		/// 
		public static IppOps.iAttributeGroup createOperationAttrGroup(string charset, string naturalLang, string printerUri,
				             string user, string jobName) {

			IppOps.iAttributeGroup operAttrGroup = new IppData.AttributeGroup();

			// A null charset defaults to utf-8 and a null language to the current culture's name,
			// e.g. "en-US". These two attributes are therefore always added, and added first.
			if (charset == null) {
				charset = "utf-8";
			}
			if (naturalLang == null) {
				naturalLang = System.Globalization.CultureInfo.CurrentCulture.Name;
			}

			IppOps.iValueElement val1 = veFactory.makeCharsetValue(charset);
			IppData.AttributeValue attrValue1 = new IppData.AttributeValue(val1);
			IppData.IppAttribute attr1 = new IppData.IppAttribute("attributes-charset", attrValue1);
			operAttrGroup.addAttribute(attr1);

			IppOps.iValueElement val2 = veFactory.makeNaturalLangValue(naturalLang);
			IppData.AttributeValue attrValue2 = new IppData.AttributeValue(val2);
			IppData.IppAttribute attr2 = new IppData.IppAttribute("attributes-natural-language", attrValue2);
			operAttrGroup.addAttribute(attr2);

			// printer-uri, requesting-user-name and job-name are added only when given, in that
			// order. printer-uri is built from the value element directly rather than through an
			// AttributeValue.
			if (printerUri != null) {
				IppOps.iValueElement valElm3 = veFactory.makeURIValue(printerUri);
				IppOps.iAttribute attr3 = new IppData.IppAttribute("printer-uri", valElm3);
				operAttrGroup.addAttribute(attr3);
			}

			if (user != null) {
				// User and job names are tagged with the fixed language en-us, whatever
				// naturalLang holds.
				IppOps.iValueElement val4 = veFactory.makeNameWithLangValue(user, "en-us");
				IppData.AttributeValue attrValue4 = new IppData.AttributeValue(val4);
				IppData.IppAttribute attr4 = new IppData.IppAttribute("requesting-user-name", attrValue4);
				operAttrGroup.addAttribute(attr4);
			}

			if (jobName != null) {
				IppOps.iValueElement val5 = veFactory.makeNameWithLangValue(jobName, "en-us");
				IppData.AttributeValue attrValue5 = new IppData.AttributeValue(val5);
				IppData.IppAttribute attr5 = new IppData.IppAttribute("job-name", attrValue5);
				operAttrGroup.addAttribute(attr5);
			}

			return operAttrGroup;
		}

		/// <summary>
		/// Returns the status code unchanged.
		/// </summary>
		protected static int setReturnCode(int ippStatusCode) {
			return ippStatusCode;
		}


		/// <summary>
		/// Removes any attribute with the same name first and then adds the new one, so an existing
		/// entry of that name is replaced rather than duplicated.
		/// </summary>
		internal static void replaceAttribute(IppOps.iAttribute attr, IppOps.iAttributeGroup attrGroup) {
			removeAttribute(attr.Name, attrGroup);
			attrGroup.addAttribute(attr);
		}

		/// <summary>
		/// Does nothing when the group is empty or has no attribute of that name.
		/// </summary>
		protected static void removeAttribute(string name, IppOps.iAttributeGroup attrGroup) {
			if (attrGroup.size() > 0) {
				if (attrGroup.containsAttribute(name)) {
					IppOps.iAttribute attr = attrGroup.getAttribute(name);
					attrGroup.removeAttribute(attr);
				}
			}
		}


		/// <summary>
		/// One factory instance, shared by every method of this class that builds values.
		/// </summary>
		private static IppOps.iValueElementFactory veFactory = new IppData.ValueElementFactory();

	} //class

}
