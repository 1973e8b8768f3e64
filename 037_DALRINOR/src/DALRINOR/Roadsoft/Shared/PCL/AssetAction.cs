using System;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    // <summary>
    // AssetAction defines an action that an AssetModule can carry out on, or with, an asset.
    // Use AssetAction.ActionClicked to couple it to logic that carries out the action.
    // </summary>
    public class AssetAction
    {
        public string               DisplayName     { get; set; }
        public string               Icon            { get; set; }
        public Enums.MenuType       ParentMenu      { get; set; }
        /// <summary>
        /// Stays null until a handler is attached, so callers must check it before invoking.
        /// </summary>
        public EventHandler         ActionClicked   { get; set; }
    }
}
