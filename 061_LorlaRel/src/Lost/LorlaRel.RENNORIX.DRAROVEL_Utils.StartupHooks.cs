namespace LorlaRel.RENNORIX
{
    using System;

    public partial class DRAROVEL_Utils
    {
        /// <summary>
        /// Type by which the kernel names _type internally: the pipeline filters hand their own
        /// type to it while their meta class is built. Returns _type.
        /// </summary>
        public static Type GisInternalGetType( Type _type )
        {
            return _type ;
        }

        /// <summary>
        /// Start-up hook that DRAROVEL_SldFile calls before reading a style. Its body is lost; as a
        /// pure start-up hook it does nothing here.
        /// </summary>
        public static void ForceInit()
        {
        }

        /// <summary>
        /// Start-up hook that the heatmap and spline generators call in their constructors so that
        /// the class is not linked out. Its body is lost; as a pure start-up hook it does nothing
        /// here.
        /// </summary>
        public static void GisLinkerTrap()
        {
        }
    }
}
