/*
 * Wraps one Direct3D 9 texture so a string list can own it. Destroying the wrapper releases the
 * texture through the runtime helper, then runs the base destruction.
 */
using System;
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
    internal class T_textureHelperItemDX : DRAROVEL_BaseObjectDisposable
    {
        internal global::SharpDX.Direct3D9.Texture oTexture;

        protected internal override void doDestroy()
        {
{
    Object __o1 = (Object)oTexture;
    __Global.ReleaseInterface(ref __o1);
    oTexture = (global::SharpDX.Direct3D9.Texture)__o1;
};

            base.doDestroy();
        }

        public T_textureHelperItemDX()
            : base()
        {
        }
    }
}
