using System.Collections.Generic;
using Obrefen.Printers.Extensions.Common.Interfaces;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Molecules;
using VoyagerDesktopUIServices.ViewModel.Interfaces;

namespace VoyagerDesktopUIServices.ViewModel.Molecules
{
    /// <summary>
    /// This class is the molecule that creates and displays the image the represents the Remoteui skins
    /// </summary>
    public class ProductMimicMolecule : MoleculeBase
    {
        /// <summary>
        /// This instance is the tile that contains the image
        /// </summary>
        private IProductMimicTile _tile;

        /// <summary>
        /// This instance is the object used to get the remoteui skins image
        /// </summary>
        private StringFeatureDataBinding _dataBinding;

        /// <summary>
        /// Constructor for this class
        /// </summary>
        /// <param name="uiServices">The UI services instance</param>
        public ProductMimicMolecule(IUIServices uiServices)
            : base(uiServices)
        {
            // The image name comes from a fixed feature and uses no non-job context.
            _dataBinding = new StringFeatureDataBinding(FeatureIdentifierClr.ConstructFromXmlFeatureElement("FEAT_UI_PRODUCT_MIMIC_IMAGE_NAME"), null, _uiServices);
        }
        
        /// <summary>
        /// Overrides the method to determine if this molecule is needed for the CSM
        /// </summary>
        /// <returns>Enum</returns>
        public override NeedsToExistEnum NeedsToExist()
        {
            if (_dataBinding.IsSupported() == false)
            {
                return NeedsToExistEnum.NO;
            }
            // When supported the molecule is only conditionally needed, unlike the slider which
            // answers YES.
            return NeedsToExistEnum.CONDITIONAL;
        }

        /// <summary>
        /// This method builds the UI
        /// </summary>
        public override void BuildUI()
        {
            // The tile is created once and reused by later calls, so GetTiles may call this
            // repeatedly.
            if (_tile == null)
            {
                IVDPresentationProvider presentationProvider = (_uiServices.GetPresentationProvider() as IVDPresentationProvider);
                _tile = presentationProvider.CreateProductMimicTile(_dataBinding, _uiServices);
            }
        }

        /// <summary>
        /// This method is called when the visibility of the molecule is enabled
        /// </summary>
        public override void Activate()
        {
            _dataBinding.Activate();
        }

        /// <summary>
        /// This method is called when the visibility of the molecule is disabled
        /// </summary>
        public override void Deactivate()
        {
            _dataBinding.Deactivate();
        }

        /// <summary>
        /// This method will return a list of the tiles that were created by this molecule.
        /// </summary>
        /// <returns>List of Tiles</returns>
        public override List<ITile> GetTiles()
        {
            // BuildUI runs first so the returned list never holds a null tile.
            BuildUI();
            List<ITile> tiles = new List<ITile>();
            tiles.Add(_tile);
            return tiles;
        }

        protected override void OnDispose()
        {
            _dataBinding.Dispose();
        }
    }
}
