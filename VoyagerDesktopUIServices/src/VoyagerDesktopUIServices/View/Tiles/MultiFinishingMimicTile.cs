/*
 * Draws a layered preview of the chosen finishing options: one base picture plus up to four
 * stacked overlay bitmaps. These are exposed as bindable properties that a
 * VDMultiLayerImageTemplate reads through its DataContext. The constructor picks up to six option
 * bindings out of a dictionary by key and subscribes to their change events. BuildPresentation
 * must run first to supply the panel and create the image control; after that, each change to any
 * binding's CurrentValue reruns UpdateImages. UpdateImages branches on the binding edge, derives
 * file names for the staple, punch, fold and orientation-dependent document layers, then turns
 * each non-empty name into a visible layer and collapses the rest.
 */
using System;
using System.Collections.Generic;
using Obrefen.Printers.Extensions.Common;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.View;
using System.Windows.Media.Imaging;
using Obrefen.Printers.Extensions.Common.Data;
using System.Windows.Controls;
using System.Windows;
using Obrefen.Printers.Extensions.Common.ViewModel.Utility;
using Obrefen.Printers.Extensions.Common.Molecules;
using VoyagerDesktopUIServices.View.Templates;
using ValueEnum = ObbeNo.DataModelIdsClr.ValueEnum;

namespace VoyagerDesktopUIServices.View.Tiles
{
	/// <summary>
	/// Tile that owns the layered finishing picture; it both observes the option bindings and
	/// serves as the binding source for its own image control.
	/// </summary>
	internal class MultiFinishingMimicTile : TileBase, IMultiFeatureObserverTile
	{
		private BitmapImage _baseImage;
		/// <summary>
		/// Starts as Visible, the default value of the Visibility enum, and nothing in this class
		/// changes it.
		/// </summary>
		private Visibility _baseImageVisibility;

		/// <summary>
		/// Layer slots filled by UpdateImages: slot 1 holds staples, slot 2 punch holes, slot 3 the
		/// fold, and slot 4 the document outline that depends on job orientation.
		/// </summary>
		private BitmapImage _overlayImage1;
		private BitmapImage _overlayImage2;
		private BitmapImage _overlayImage3;
		private BitmapImage _overlayImage4;
		/// <summary>
		/// Each overlay starts collapsed, so no layer shows before UpdateImages has run.
		/// </summary>
		private Visibility _overlayImage1Visibility = Visibility.Collapsed;
		private Visibility _overlayImage2Visibility = Visibility.Collapsed;
		private Visibility _overlayImage3Visibility = Visibility.Collapsed;
		private Visibility _overlayImage4Visibility = Visibility.Collapsed;

		/// <summary>
		/// Option bindings found by key in the constructor's dictionary. Any of them stays null
		/// when its key is missing or its value is not an OptionFeatureDataBinding. UpdateImages
		/// null-checks each one except the binding-edge one, so that binding is required once
		/// images are built.
		/// </summary>
		private OptionFeatureDataBinding _bindEdgeDataBinding;
		private OptionFeatureDataBinding _stapleDataBinding;
		/// <summary>
		/// Holds the single-staple corner; it is only read when the staple binding's value is
		/// StapleOne.
		/// </summary>
		private OptionFeatureDataBinding _1StapleDataBinding;
		private OptionFeatureDataBinding _punchDataBinding;
		private OptionFeatureDataBinding _foldDataBinding;
		private OptionFeatureDataBinding _jobOrientationDataBinding;

		/// <summary>
		/// Created in BuildUI; ProcessIsHiddenChanged writes to it, so hiding relies on
		/// BuildPresentation having run.
		/// </summary>
		private VDMultiLayerImageTemplate _imageControl;

		public MultiFinishingMimicTile(Dictionary<string, DataBindingBase> bindings, IViewModelServices viewModelServices)
			: base(viewModelServices)
		{
			// Keeps the services on this tile so FinishingUtility.IsJobMediaOversized can be asked
			// about media size during each image update.
			_viewModelServices = viewModelServices;

			// Subscriptions are made here, before any UI exists. A CurrentValue change arriving
			// then still runs UpdateImages and sets the properties, which only take effect once
			// the image control binds to them.
			SetUpBindings(bindings);
		}

		public BitmapImage BaseImage
		{
			get
			{
				return _baseImage;
			}

			// Compared by reference. Because UpdateImages always builds a new BitmapImage, a
			// change notification is raised on every update that reaches this setter; the overlay
			// image setters behave the same way.
			protected set
			{
				if (_baseImage != value)
				{
					_baseImage = value;
					OnPropertyChanged("BaseImage");
				}
			}
		}

		public Visibility BaseImageVisibility
		{
			get
			{
				return _baseImageVisibility;
			}
			set
			{
				if (_baseImageVisibility != value)
				{
					_baseImageVisibility = value;
					OnPropertyChanged("BaseImageVisibility");
				}
			}
		}
		public BitmapImage OverlayImage1
		{
			get
			{
				return _overlayImage1;
			}

			// Protected setter: outside code can change this layer's visibility but not its
			// bitmap.
			protected set
			{
				if (_overlayImage1 != value)
				{
					_overlayImage1 = value;
					OnPropertyChanged("OverlayImage1");
				}
			}
		}

		/// <summary>
		/// UpdateImages sets this to Visible only together with a fresh bitmap. Otherwise it sets
		/// Collapsed and leaves the old bitmap assigned.
		/// </summary>
		public Visibility OverlayImage1Visibility
		{
			get
			{
				return _overlayImage1Visibility;
			}
			set
			{
				if (_overlayImage1Visibility != value)
				{
					_overlayImage1Visibility = value;
					OnPropertyChanged("OverlayImage1Visibility");
				}
			}
		}

		public BitmapImage OverlayImage2
		{
			get
			{
				return _overlayImage2;
			}

			protected set
			{
				if (_overlayImage2 != value)
				{
					_overlayImage2 = value;
					OnPropertyChanged("OverlayImage2");
				}
			}
		}

		public Visibility OverlayImage2Visibility
		{
			get
			{
				return _overlayImage2Visibility;
			}
			set
			{
				if (_overlayImage2Visibility != value)
				{
					_overlayImage2Visibility = value;
					OnPropertyChanged("OverlayImage2Visibility");
				}
			}
		}
		public BitmapImage OverlayImage3
		{
			get
			{
				return _overlayImage3;
			}

			protected set
			{
				if (_overlayImage3 != value)
				{
					_overlayImage3 = value;
					OnPropertyChanged("OverlayImage3");
				}
			}
		}

		public Visibility OverlayImage3Visibility
		{
			get
			{
				return _overlayImage3Visibility;
			}
			set
			{
				if (_overlayImage3Visibility != value)
				{
					_overlayImage3Visibility = value;
					OnPropertyChanged("OverlayImage3Visibility");
				}
			}
		}
		public BitmapImage OverlayImage4
		{
			get
			{
				return _overlayImage4;
			}

			protected set
			{
				if (_overlayImage4 != value)
				{
					_overlayImage4 = value;
					OnPropertyChanged("OverlayImage4");
				}
			}
		}

		public Visibility OverlayImage4Visibility
		{
			get
			{
				return _overlayImage4Visibility;
			}
			set
			{
				if (_overlayImage4Visibility != value)
				{
					_overlayImage4Visibility = value;
					OnPropertyChanged("OverlayImage4Visibility");
				}
			}
		}

		#region IMultiFeatureObserverTileBase

		/// <summary>
		/// Creates the multi-layer template and makes this tile its DataContext so it binds to the
		/// image and visibility properties. It then adds the template to the panel and fills in the
		/// layers at once. Needs _panel to be set, which BuildPresentation does first.
		/// </summary>
		public void BuildUI()
		{
			_imageControl = new VDMultiLayerImageTemplate();
			_imageControl.DataContext = this;

			_panel.Children.Add(_imageControl);

			UpdateImages();
		}

		public void DataBinding_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Other property names are ignored; only a new CurrentValue on any of the subscribed
			// bindings triggers a full rebuild of all layers.
			if (e.PropertyName == "CurrentValue")
			{
				UpdateImages();
			}
		}

		#endregion

		public override void BuildPresentation(Panel panel)
		{
			// Order matters: BuildUI adds to _panel, so the panel must be stored before calling
			// it.
			_panel = panel;
			BuildUI();
		}

		protected override void ProcessIsHiddenChanged()
		{
			// Hides the whole stack at once by collapsing the image control rather than the single
			// layers, so each layer's own visibility is kept for when the tile is shown again.
			if (IsHidden)
			{
				_imageControl.Visibility = Visibility.Collapsed;
			}
			else
			{
				_imageControl.Visibility = Visibility.Visible;
			}
		}

		private void SetUpBindings(Dictionary<string, DataBindingBase> bindings)
		{
			// Keys must match exactly. Unknown keys and values of other binding types are skipped
			// without error, and since a dictionary holds each key once, each field is assigned at
			// most once.
			foreach (KeyValuePair<string, DataBindingBase> binding in bindings)
			{
				OptionFeatureDataBinding optionFeatureBinding = binding.Value as OptionFeatureDataBinding;

				if (optionFeatureBinding != null)
				{
					switch (binding.Key)
					{
						case ("binding-edge"):
							_bindEdgeDataBinding = optionFeatureBinding;

							_bindEdgeDataBinding.PropertyChanged += DataBinding_PropertyChanged;
							break;
						case ("staple"):
							_stapleDataBinding = optionFeatureBinding;

							_stapleDataBinding.PropertyChanged += DataBinding_PropertyChanged;
							break;
						case ("1-staple"):
							_1StapleDataBinding = optionFeatureBinding;

							_1StapleDataBinding.PropertyChanged += DataBinding_PropertyChanged;
							break;
						case ("punch"):
							_punchDataBinding = optionFeatureBinding;

							_punchDataBinding.PropertyChanged += DataBinding_PropertyChanged;
							break;
						case ("fold"):
							_foldDataBinding = optionFeatureBinding;

							_foldDataBinding.PropertyChanged += DataBinding_PropertyChanged;
							break;
						case ("orientation"):
							_jobOrientationDataBinding = optionFeatureBinding;

							_jobOrientationDataBinding.PropertyChanged += DataBinding_PropertyChanged;
							break;
					}
				}
			}
		}

		private void UpdateImages()
		{
			// An empty string means no layer, and every name left empty collapses its slot at the
			// end. If the edge value matches none of the four cases, every overlay name stays
			// empty.
			string baseImageName = "";
			string overlayImage1Name = "";
			string overlayImage2Name = "";
			string overlayImage3Name = "";
			string overlayImageOffsetName = "";

			// Each of the four edge cases follows the same steps with edge-specific file names:
			// base picture, staple layer, punch layer, then fold layer plus document layer.
			// Example: edge Left, staple StapleTwo, punch PunchThreeHoles, fold ZFoldPortrait,
			// media not oversized and orientation Portrait give base Left_ZFold_Doc and layers
			// Left_2St, Left_3Hp, Left_ZFold_Portrait and Left_ZFold_Document_Portrait.
			switch (_bindEdgeDataBinding.CurrentValue)
			{
				case ValueEnum.BindingEdgeLeft:
					// Any fold value other than None switches to the edge's fold base picture,
					// even values for which the fold checks below give no layer.
					if (_foldDataBinding != null
						&& _foldDataBinding.CurrentValue != ValueEnum.None)
					{
						// When IsJobMediaOversized returns true, the plain ZFold base is used;
						// otherwise the _Doc variant is used. This matches
						// GetJobOrientationOverlayImage, which adds the document layer only for
						// media that is not oversized.
						bool isDocSize = FinishingUtility.IsJobMediaOversized(_viewModelServices);
						baseImageName = isDocSize ? "Finishing_175_MultiFin_BASE_Left_ZFold.png" : "Finishing_175_MultiFin_BASE_Left_ZFold_Doc.png";
					}
					else
					{
						baseImageName = "Finishing_175_MultiFin_BASE_Square.png";
					}

					if (_stapleDataBinding != null)
					{
						// A single staple needs the corner binding; if that binding is null, the
						// else-if checks below all fail for StapleOne, so no staple layer is
						// drawn. Only the two left-side corners have pictures here; any other
						// corner value leaves the layer empty.
						if (_stapleDataBinding.CurrentValue == ValueEnum.StapleOne && _1StapleDataBinding != null)
						{
							switch (_1StapleDataBinding.CurrentValue)
							{
								case ValueEnum.StapleUpperLeft:
									overlayImage1Name = "Finishing_175_MultiFin_LYR_Left_1St_T.png";
									break;
								case ValueEnum.StapleLowerLeft:
									overlayImage1Name = "Finishing_175_MultiFin_LYR_Left_1St_B.png";
									break;
							}
						}
						else if (_stapleDataBinding.CurrentValue == ValueEnum.StapleTwo)
						{
							overlayImage1Name = "Finishing_175_MultiFin_LYR_Left_2St.png";
						}
						else if (_stapleDataBinding.CurrentValue == ValueEnum.StapleFour)
						{
							overlayImage1Name = "Finishing_175_MultiFin_LYR_Left_4St.png";
						}
						else if (_stapleDataBinding.CurrentValue == ValueEnum.StapleSaddle)
						{
							overlayImage1Name = "Finishing_175_MultiFin_LYR_Left_CSt.png";
						}
					}

					// Punch options other than two, three or four holes leave slot 2 empty.
					if (_punchDataBinding != null)
					{
						if (_punchDataBinding.CurrentValue == ValueEnum.PunchTwoHoles)
						{
							overlayImage2Name = "Finishing_175_MultiFin_LYR_Left_2Hp.png";
						}
						else if (_punchDataBinding.CurrentValue == ValueEnum.PunchThreeHoles)
						{
							overlayImage2Name = "Finishing_175_MultiFin_LYR_Left_3Hp.png";
						}
						else if (_punchDataBinding.CurrentValue == ValueEnum.PunchFourHoles)
						{
							overlayImage2Name = "Finishing_175_MultiFin_LYR_Left_4Hp.png";
						}
					}

					if (_foldDataBinding != null)
					{
						// Explicit clearing; the names already start empty, so this has the same
						// effect as matching no case.
						if (_foldDataBinding.CurrentValue == ValueEnum.None)
						{
							overlayImage3Name = "";
							overlayImageOffsetName = "";
						}
						else if (_foldDataBinding.CurrentValue == ValueEnum.ZFoldPortrait)
						{
							overlayImage3Name = "Finishing_175_MultiFin_LYR_Left_ZFold_Portrait.png";
							// Slot 4 depends on media size and job orientation and may come back
							// empty.
							overlayImageOffsetName = GetJobOrientationOverlayImage(_bindEdgeDataBinding.CurrentValue);
						}
						else if (_foldDataBinding.CurrentValue == ValueEnum.ZFoldLandscape)
						{
							overlayImage3Name = "Finishing_175_MultiFin_LYR_Left_ZFold_Landscape.png";
							overlayImageOffsetName = GetJobOrientationOverlayImage(_bindEdgeDataBinding.CurrentValue);
						}
					}
					break;
				// Same steps as the left edge with right-side pictures; a single staple accepts
				// StapleUpperRight and StapleLowerRight.
				case ValueEnum.BindingEdgeRight:
					if (_foldDataBinding != null
						&& _foldDataBinding.CurrentValue != ValueEnum.None)
					{
						bool isDocSize = FinishingUtility.IsJobMediaOversized(_viewModelServices);
						baseImageName = isDocSize ? "Finishing_175_MultiFin_BASE_Right_ZFold.png" : "Finishing_175_MultiFin_BASE_Right_ZFold_Doc.png";
					}
					else
					{
						baseImageName = "Finishing_175_MultiFin_BASE_Square.png";
					}

					if (_stapleDataBinding != null)
					{
						if (_stapleDataBinding.CurrentValue == ValueEnum.StapleOne && _1StapleDataBinding != null)
						{
							switch (_1StapleDataBinding.CurrentValue)
							{
								case ValueEnum.StapleUpperRight:
									overlayImage1Name = "Finishing_175_MultiFin_LYR_Right_1St_T.png";
									break;
								case ValueEnum.StapleLowerRight:
									overlayImage1Name = "Finishing_175_MultiFin_LYR_Right_1St_B.png";
									break;
							}
						}
						else if (_stapleDataBinding.CurrentValue == ValueEnum.StapleTwo)
						{
							overlayImage1Name = "Finishing_175_MultiFin_LYR_Right_2St.png";
						}
						else if (_stapleDataBinding.CurrentValue == ValueEnum.StapleFour)
						{
							overlayImage1Name = "Finishing_175_MultiFin_LYR_Right_4St.png";
						}
						else if (_stapleDataBinding.CurrentValue == ValueEnum.StapleSaddle)
						{
							overlayImage1Name = "Finishing_175_MultiFin_LYR_Right_CSt.png";
						}
					}

					if (_punchDataBinding != null)
					{
						if (_punchDataBinding.CurrentValue == ValueEnum.PunchTwoHoles)
						{
							overlayImage2Name = "Finishing_175_MultiFin_LYR_Right_2Hp.png";
						}
						else if (_punchDataBinding.CurrentValue == ValueEnum.PunchThreeHoles)
						{
							overlayImage2Name = "Finishing_175_MultiFin_LYR_Right_3Hp.png";
						}
						else if (_punchDataBinding.CurrentValue == ValueEnum.PunchFourHoles)
						{
							overlayImage2Name = "Finishing_175_MultiFin_LYR_Right_4Hp.png";
						}
					}

					if (_foldDataBinding != null)
					{
						if (_foldDataBinding.CurrentValue == ValueEnum.None)
						{
							overlayImage3Name = "";
							overlayImageOffsetName = "";
						}
						else if (_foldDataBinding.CurrentValue == ValueEnum.ZFoldPortrait)
						{
							overlayImage3Name = "Finishing_175_MultiFin_LYR_Right_ZFold_Portrait.png";
							overlayImageOffsetName = GetJobOrientationOverlayImage(_bindEdgeDataBinding.CurrentValue);
						}
						else if (_foldDataBinding.CurrentValue == ValueEnum.ZFoldLandscape)
						{
							overlayImage3Name = "Finishing_175_MultiFin_LYR_Right_ZFold_Landscape.png";
							overlayImageOffsetName = GetJobOrientationOverlayImage(_bindEdgeDataBinding.CurrentValue);
						}
					}
					break;
				// Top edge: the single-staple corners are the two upper ones, mapped to the _1St_L
				// and _1St_R pictures.
				case ValueEnum.BindingEdgeTop:
					if (_foldDataBinding != null
						&& _foldDataBinding.CurrentValue != ValueEnum.None)
					{
						bool isDocSize = FinishingUtility.IsJobMediaOversized(_viewModelServices);
						baseImageName = isDocSize ? "Finishing_175_MultiFin_BASE_Top_ZFold.png" : "Finishing_175_MultiFin_BASE_Top_ZFold_Doc.png";
					}
					else
					{
						baseImageName = "Finishing_175_MultiFin_BASE_Square.png";
					}

					if (_stapleDataBinding != null)
					{
						if (_stapleDataBinding.CurrentValue == ValueEnum.StapleOne && _1StapleDataBinding != null)
						{
							switch (_1StapleDataBinding.CurrentValue)
							{
								case ValueEnum.StapleUpperLeft:
									overlayImage1Name = "Finishing_175_MultiFin_LYR_Top_1St_L.png";
									break;
								case ValueEnum.StapleUpperRight:
									overlayImage1Name = "Finishing_175_MultiFin_LYR_Top_1St_R.png";
									break;
							}
						}
						else if (_stapleDataBinding.CurrentValue == ValueEnum.StapleTwo)
						{
							overlayImage1Name = "Finishing_175_MultiFin_LYR_Top_2St.png";
						}
						else if (_stapleDataBinding.CurrentValue == ValueEnum.StapleFour)
						{
							overlayImage1Name = "Finishing_175_MultiFin_LYR_Top_4St.png";
						}
						else if (_stapleDataBinding.CurrentValue == ValueEnum.StapleSaddle)
						{
							overlayImage1Name = "Finishing_175_MultiFin_LYR_Top_CSt.png";
						}
					}

					if (_punchDataBinding != null)
					{
						if (_punchDataBinding.CurrentValue == ValueEnum.PunchTwoHoles)
						{
							overlayImage2Name = "Finishing_175_MultiFin_LYR_Top_2Hp.png";
						}
						else if (_punchDataBinding.CurrentValue == ValueEnum.PunchThreeHoles)
						{
							overlayImage2Name = "Finishing_175_MultiFin_LYR_Top_3Hp.png";
						}
						else if (_punchDataBinding.CurrentValue == ValueEnum.PunchFourHoles)
						{
							overlayImage2Name = "Finishing_175_MultiFin_LYR_Top_4Hp.png";
						}
					}

					if (_foldDataBinding != null)
					{
						if (_foldDataBinding.CurrentValue == ValueEnum.None)
						{
							overlayImage3Name = "";
							overlayImageOffsetName = "";
						}
						else if (_foldDataBinding.CurrentValue == ValueEnum.ZFoldPortrait)
						{
							overlayImage3Name = "Finishing_175_MultiFin_LYR_Top_ZFold_Portrait.png";
							overlayImageOffsetName = GetJobOrientationOverlayImage(_bindEdgeDataBinding.CurrentValue);
						}
						else if (_foldDataBinding.CurrentValue == ValueEnum.ZFoldLandscape)
						{
							overlayImage3Name = "Finishing_175_MultiFin_LYR_Top_ZFold_Landscape.png";
							overlayImageOffsetName = GetJobOrientationOverlayImage(_bindEdgeDataBinding.CurrentValue);
						}
					}
					break;
				// Bottom edge: the single-staple corners are the two lower ones, mapped to the
				// _1St_L and _1St_R pictures.
				case ValueEnum.BindingEdgeBottom:
					if (_foldDataBinding != null
						&& _foldDataBinding.CurrentValue != ValueEnum.None)
					{
						bool isDocSize = FinishingUtility.IsJobMediaOversized(_viewModelServices);
						baseImageName = isDocSize ? "Finishing_175_MultiFin_BASE_Bottom_ZFold.png" : "Finishing_175_MultiFin_BASE_Bottom_ZFold_Doc.png";
					}
					else
					{
						baseImageName = "Finishing_175_MultiFin_BASE_Square.png";
					}

					if (_stapleDataBinding != null)
					{
						if (_stapleDataBinding.CurrentValue == ValueEnum.StapleOne && _1StapleDataBinding != null)
						{
							switch (_1StapleDataBinding.CurrentValue)
							{
								case ValueEnum.StapleLowerLeft:
									overlayImage1Name = "Finishing_175_MultiFin_LYR_Bottom_1St_L.png";
									break;
								case ValueEnum.StapleLowerRight:
									overlayImage1Name = "Finishing_175_MultiFin_LYR_Bottom_1St_R.png";
									break;
							}
						}
						else if (_stapleDataBinding.CurrentValue == ValueEnum.StapleTwo)
						{
							overlayImage1Name = "Finishing_175_MultiFin_LYR_Bottom_2St.png";
						}
						else if (_stapleDataBinding.CurrentValue == ValueEnum.StapleFour)
						{
							overlayImage1Name = "Finishing_175_MultiFin_LYR_Bottom_4St.png";
						}
						else if (_stapleDataBinding.CurrentValue == ValueEnum.StapleSaddle)
						{
							overlayImage1Name = "Finishing_175_MultiFin_LYR_Bottom_CSt.png";
						}
					}

					if (_punchDataBinding != null)
					{
						if (_punchDataBinding.CurrentValue == ValueEnum.PunchTwoHoles)
						{
							overlayImage2Name = "Finishing_175_MultiFin_LYR_Bottom_2Hp.png";
						}
						else if (_punchDataBinding.CurrentValue == ValueEnum.PunchThreeHoles)
						{
							overlayImage2Name = "Finishing_175_MultiFin_LYR_Bottom_3Hp.png";
						}
						else if (_punchDataBinding.CurrentValue == ValueEnum.PunchFourHoles)
						{
							overlayImage2Name = "Finishing_175_MultiFin_LYR_Bottom_4Hp.png";
						}
					}

					if (_foldDataBinding != null)
					{
						if (_foldDataBinding.CurrentValue == ValueEnum.None)
						{
							overlayImage3Name = "";
							overlayImageOffsetName = "";
						}
						else if (_foldDataBinding.CurrentValue == ValueEnum.ZFoldPortrait)
						{
							overlayImage3Name = "Finishing_175_MultiFin_LYR_Bottom_ZFold_Portrait.png";
							overlayImageOffsetName = GetJobOrientationOverlayImage(_bindEdgeDataBinding.CurrentValue);
						}
						else if (_foldDataBinding.CurrentValue == ValueEnum.ZFoldLandscape)
						{
							overlayImage3Name = "Finishing_175_MultiFin_LYR_Bottom_ZFold_Landscape.png";
							overlayImageOffsetName = GetJobOrientationOverlayImage(_bindEdgeDataBinding.CurrentValue);
						}
					}
					break;
			}

			// The base picture is always loaded, with no empty check, as a relative URI built from
			// ImageData.GetImagePath.
			string imagePath = ImageData.GetImagePath(baseImageName);
			BaseImage = new BitmapImage(new Uri(imagePath, UriKind.Relative));

			// Each overlay follows the same rule: a name gives a new bitmap and Visible. No name
			// gives Collapsed, and the previous bitmap stays assigned but hidden.
			if (overlayImage1Name != "")
			{
				imagePath = ImageData.GetImagePath(overlayImage1Name);
				OverlayImage1 = new BitmapImage(new Uri(imagePath, UriKind.Relative));
				OverlayImage1Visibility = Visibility.Visible;
			}
			else
			{
				OverlayImage1Visibility = Visibility.Collapsed;
			}

			if (overlayImage2Name != "")
			{
				imagePath = ImageData.GetImagePath(overlayImage2Name);
				OverlayImage2 = new BitmapImage(new Uri(imagePath, UriKind.Relative));
				OverlayImage2Visibility = Visibility.Visible;
			}
			else
			{
				OverlayImage2Visibility = Visibility.Collapsed;
			}

			if (overlayImage3Name != "")
			{
				imagePath = ImageData.GetImagePath(overlayImage3Name);
				OverlayImage3 = new BitmapImage(new Uri(imagePath, UriKind.Relative));
				OverlayImage3Visibility = Visibility.Visible;
			}
			else
			{
				OverlayImage3Visibility = Visibility.Collapsed;
			}

			// Slot 4 is fed by the orientation-dependent name from GetJobOrientationOverlayImage.
			if (overlayImageOffsetName != "")
			{
				imagePath = ImageData.GetImagePath(overlayImageOffsetName);
				OverlayImage4 = new BitmapImage(new Uri(imagePath, UriKind.Relative));
				OverlayImage4Visibility = Visibility.Visible;
			}
			else
			{
				OverlayImage4Visibility = Visibility.Collapsed;
			}
		}

		/// <summary>
		/// Returns the document-outline file name for a fold layer, or an empty string. Oversized
		/// media always gives empty; otherwise a null orientation binding also gives empty through
		/// the break and the final return. Any orientation other than Portrait picks the Landscape
		/// picture; for example, BindingEdgeTop with orientation Landscape on normal media yields
		/// Top_ZFold_Document_Landscape.
		/// </summary>
		private string GetJobOrientationOverlayImage(ValueEnum bindingEdge)
		{
			if (FinishingUtility.IsJobMediaOversized(_viewModelServices))
			{
				return "";
			}
			else
			{
				switch (bindingEdge)
				{
					case ValueEnum.BindingEdgeLeft:
						if (_jobOrientationDataBinding != null)
						{
							if (_jobOrientationDataBinding.CurrentValue == ValueEnum.Portrait)
							{
								return "Finishing_175_MultiFin_LYR_Left_ZFold_Document_Portrait.png";
							}
							else
							{
								return "Finishing_175_MultiFin_LYR_Left_ZFold_Document_Landscape.png";
							}
						}
						break;
					case ValueEnum.BindingEdgeRight:
						if (_jobOrientationDataBinding != null)
						{
							if (_jobOrientationDataBinding.CurrentValue == ValueEnum.Portrait)
							{
								return "Finishing_175_MultiFin_LYR_Right_ZFold_Document_Portrait.png";
							}
							else
							{
								return "Finishing_175_MultiFin_LYR_Right_ZFold_Document_Landscape.png";
							}
						}
						break;
					case ValueEnum.BindingEdgeTop:
						if (_jobOrientationDataBinding != null)
						{
							if (_jobOrientationDataBinding.CurrentValue == ValueEnum.Portrait)
							{
								return "Finishing_175_MultiFin_LYR_Top_ZFold_Document_Portrait.png";
							}
							else
							{
								return "Finishing_175_MultiFin_LYR_Top_ZFold_Document_Landscape.png";
							}
						}
						break;
					case ValueEnum.BindingEdgeBottom:
						if (_jobOrientationDataBinding != null)
						{
							if (_jobOrientationDataBinding.CurrentValue == ValueEnum.Portrait)
							{
								return "Finishing_175_MultiFin_LYR_Bottom_ZFold_Document_Portrait.png";
							}
							else
							{
								return "Finishing_175_MultiFin_LYR_Bottom_ZFold_Document_Landscape.png";
							}
						}
						break;
				}
			}

			// Reached for a null orientation binding or an edge value outside the four cases.
			return "";
		}

		/// <summary>
		/// Enabling or disabling the tile leaves the picture as it is.
		/// </summary>
		protected override void ProcessIsEnabledChanged()
		{
		}
	}
}
