/*
 * Caches Direct3D 9 textures made from bitmaps. The key is the text of the bitmap object's hash
 * code, kept in a sorted string list that owns one T_textureHelperItemDX wrapper per key. Prepare
 * creates a texture only when the key is new and returns the key, which Get later turns back into
 * the texture. Clear and destruction free every wrapper, and each wrapper releases its texture.
 */
using System;
using System.IO; // FileStream
using System.Runtime.CompilerServices;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Forms;
using System.Data.Common;
using LorlaRel.RTL;

using SharpDX;
using device9 = SharpDX.Direct3D9.Device;


namespace LorlaRel.RENNORIX
{
    internal class T_textureHelperDX : DRAROVEL_BaseObjectDisposable
    {
        internal TStringList oLst;

        protected internal override void doDestroy()
        {
            T_textureHelperDX helper = this;

            // Frees the wrappers while the list still exists, then frees the list itself.
            helper.Clear(); 

{
    Object __o1 = (Object)oLst;
    LorlaRel.RTL.__Global.FreeObject(ref __o1);
    oLst = (TStringList)__o1;
};

            base.doDestroy();
        }

        public T_textureHelperDX()
            : base()
        {
            oLst = new TStringList();
            oLst.Sorted = true;
        }

        // returns prepared or not

        public String Prepare(device9 _ctx, DRAROVEL_Bitmap _bmp)
        {
            DRAROVEL_Bitmap img;
            String      hash;
            int         idx     = 0;
            T_textureHelperItemDX item;
            String      ret     = "";
            global::SharpDX.Direct3D9.Texture  tex;

            if (_bmp == null)
                return ret;

            img  = _bmp;

            // Repeated calls with the same bitmap object produce the same key and reuse its entry.
            hash = img.GetHashCode().ToString();

            // On a hit, the key is returned without creating another texture.
            if (oLst.Find(hash, ref idx))
                ret = hash;
            else
            {
                tex = __Global.create_texture(_ctx, img);
                if (tex != null)
                    ret = hash;
                else
                    ret = "";

                // The wrapper is stored even when creation returned null, so the key is recorded
                // either way.
                item = new T_textureHelperItemDX();
                item.oTexture = tex;

                oLst.AddObject(hash, item);
            }

            return ret;
        }

        public global::SharpDX.Direct3D9.Texture Get(String _hash)
        {
            int idx = 0;
            T_textureHelperItemDX item;
            global::SharpDX.Direct3D9.Texture ret = null;
            if (oLst.Find(_hash, ref idx))
            {
                // Get returns null when the key is not in the list.
                item = oLst.get_Objects(idx) as T_textureHelperItemDX;
                ret  = item.oTexture;
            }

            return ret;
        }

        public void Clear()
        {
            T_textureHelperItemDX item;

            int i = 0;
            // Frees each wrapper, which releases its texture, before the list entries are removed.
            for (i = 0; i < oLst.Count; i++)
            {
                item = oLst.get_Objects(i) as T_textureHelperItemDX;
{
    Object __o1 = (Object)item;
    LorlaRel.RTL.__Global.FreeObject(ref __o1);
    item = (T_textureHelperItemDX)__o1;
};
            }

            oLst.Clear();
        }
    }
}
