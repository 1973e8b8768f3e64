/*
 * Describes one drawing layer's name, visibility, color, width and pen, plus an untyped native
 * handle, and builds default layers.
 */
using System;

namespace LorlaRel.RENNORIX
{
    internal class T_DxfLayer
    {
        public string Name;
        public bool Visible ;
        public int Color ;
        public int Width ;
        public DRAROVEL_PenStyle PenStyle ;
        public string PenName ;
        public Object NativeLayer ;
        /// <summary>
        /// Returns the layer typed as Object, so callers must cast it back; PenName and NativeLayer
        /// are left null.
        /// </summary>
        public static Object CreateDefault(string _name)
        {
            var layer = new T_DxfLayer()
            {
                Name = _name,
                Visible = true,
                Color = 1,
                Width = 1,
                PenStyle = DRAROVEL_PenStyle.Solid
            };
            return layer ;
        }
    }
}
