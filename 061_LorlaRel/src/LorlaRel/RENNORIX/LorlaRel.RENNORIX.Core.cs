/*
 * Helpers for a partial static class. The first finds types in the running assembly by name prefix
 * and invokes a named static method on each. The second deletes a directory tree and ignores any
 * error. The rest convert between parameter strings and values: booleans, integers, north-arrow
 * styles and legend icon styles. The Param parsers upper-case their input and return the caller's
 * default when the input is empty or the nil marker. The Construct writers emit mixed-case names,
 * which the parsers accept again because they compare case-insensitively.
 */
using System;
using System.IO;
using System.Security;
using System.Reflection;
using System.Windows.Forms;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
        public static partial class __Global
    {
        /// <summary>
        /// Search for type with provided class_prefix and class_method where
        /// class_method has to be static. When such class is found its method is
        /// invoked.
        /// </summary>
        /// <param name="_class_prefix">
        /// class prefix of a tested class
        /// </param>
        /// <param name="_class_method">
        /// method name to be called
        /// </param>
        /// <returns>
        /// true if method was found and called
        /// </returns>
        public static bool SelfInvokeClassMethod(
            string _class_prefix,
            string _class_method
        ) {
            Assembly selfAssembly = Assembly.GetExecutingAssembly();
            Type[] tl;
            object[] parameters;
            MethodInfo method;
            Boolean res = false;

            selfAssembly = Assembly.GetExecutingAssembly();
            // Passing null as the argument array means only parameterless methods can succeed. A
            // method that needs arguments throws, the exception is caught, and that type is
            // skipped.
            parameters = null;
            try
            {
                // GetTypes throws ReflectionTypeLoadException if any type fails to load.
                tl = selfAssembly.GetTypes();
            }
            catch (ReflectionTypeLoadException rtle)
            {
                // The exception's Types array holds the types that did load, with null entries for
                // those that failed, which is why the loop checks for null.
                tl = rtle.Types;
            }
            foreach (Type t in tl)
            {
                if (t==null)
                    continue;
                // Only types for which Pos returns 0 for the prefix within the type name go on to
                // the method lookup. All other types are skipped.
                if (LorlaRel.RTL.__Global.Pos(_class_prefix, t.Name)!=0)
                    continue;
                try
                {
                    // GetMethod by name alone searches public methods. It throws
                    // AmbiguousMatchException when the name is overloaded, and such a type is
                    // skipped.
                    method = t.GetMethod(_class_method);
                    }
                catch (Exception)
                {
                    continue;
                }
                if (method!=null)
                {
                    try
                    {
                        // A null target only works for static methods, so an instance method
                        // throws here. Any exception raised inside the invoked method is also
                        // swallowed, and that type does not set the result.
                        method.Invoke(null, parameters);
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                    // The loop keeps going after a success, so every matching type is invoked. The
                    // result is true if at least one invocation completed.
                    res = true;
                }
            }
            return res;
        }

        /// <summary>
        /// Removes directory of the given path.
        /// </summary>
        /// <param name="_path">
        /// path to directory to remove
        /// </param>
        public static void DeleteDirectory(
            string _path
        )
        {
            try
            {
                // Passing true also removes files and subdirectories. Any failure, such as a
                // missing directory or denied access, is swallowed, so the caller gets no signal.
                Directory.Delete( _path, true);
            }
            catch ( Exception )
            {
            }
        }

        /// --------------------------------------------------------------------------
        public static string ConstructParamBoolean(
            bool _value
        )
        {
            string result ;
            if ( _value )
                result  = GIS_INI_PARAM_BOOLEAN_YES ;
            else
                result  = GIS_INI_PARAM_BOOLEAN_NO ;
            return result ;
        }

        /// --------------------------------------------------------------------------
        public static DRAROVEL_ControlNorthArrowStyle ParamNorthArrowStyle(
            string                     _value,
            DRAROVEL_ControlNorthArrowStyle _default
        ) {
            string val ;
            DRAROVEL_ControlNorthArrowStyle part ;

            // The nil check compares the raw string before upper-casing, so only an exact match
            // counts as nil.
            if ( ( LorlaRel.RTL.__Global.IsStringEmpty( _value ) ) ||
                 ( _value == GIS_PARAM_NIL )
            ) {
                part = _default ;
                return part;
            }

            // Upper-casing makes matching case-insensitive. For example, "rose2" becomes "ROSE2"
            // and maps to Rose2.
            val = LorlaRel.RTL.__Global.UpperCase( _value ) ;

            if ( val == "ARROW2"     ) part = DRAROVEL_ControlNorthArrowStyle.Arrow2    ;
            else if ( val == "NEEDLE1" ) part = DRAROVEL_ControlNorthArrowStyle.Needle1 ;
            else if ( val == "NEEDLE2" ) part = DRAROVEL_ControlNorthArrowStyle.Needle2 ;
            else if ( val == "NEEDLE3" ) part = DRAROVEL_ControlNorthArrowStyle.Needle3 ;
            else if ( val == "ROSE1" ) part = DRAROVEL_ControlNorthArrowStyle.Rose1     ;
            else if ( val == "ROSE2" ) part = DRAROVEL_ControlNorthArrowStyle.Rose2     ;
            else if ( val == "ROSE3" ) part = DRAROVEL_ControlNorthArrowStyle.Rose3     ;
            else if ( val == "DISK1" ) part = DRAROVEL_ControlNorthArrowStyle.Disk1     ;
            else if ( val == "DISK2" ) part = DRAROVEL_ControlNorthArrowStyle.Disk2     ;
            else if ( val == "DISK3" ) part = DRAROVEL_ControlNorthArrowStyle.Disk3     ;
            else if ( val == "TRIANGLE1" ) part = DRAROVEL_ControlNorthArrowStyle.Triangle1 ;
            else part = DRAROVEL_ControlNorthArrowStyle.Arrow1 ;

            return part ;
        }

        /// --------------------------------------------------------------------------
        public static string ConstructParamNorthArrowStyle(
            DRAROVEL_ControlNorthArrowStyle  _value
        )
        {
            string result ;
            // Each name written here parses back to the same style through ParamNorthArrowStyle.
            // Arrow1 and any value outside the listed cases are written as "Arrow1".
            switch ( _value )
            {
                case DRAROVEL_ControlNorthArrowStyle.Arrow2:
                    result   = "Arrow2";
                    break ;
                case DRAROVEL_ControlNorthArrowStyle.Needle1:
                    result   = "Needle1";
                    break ;
                case DRAROVEL_ControlNorthArrowStyle.Needle2:
                    result   = "Needle2";
                    break ;
                case DRAROVEL_ControlNorthArrowStyle.Needle3:
                    result   = "Needle3";
                    break ;
                case DRAROVEL_ControlNorthArrowStyle.Rose1:
                    result   = "Rose1";
                    break ;
                case DRAROVEL_ControlNorthArrowStyle.Rose2:
                    result  = "Rose2";
                    break ;
                case DRAROVEL_ControlNorthArrowStyle.Rose3:
                    result   = "Rose3";
                    break ;
                case DRAROVEL_ControlNorthArrowStyle.Disk1:
                    result   = "Disk1";
                    break ;
                case DRAROVEL_ControlNorthArrowStyle.Disk2:
                    result   = "Disk2";
                    break ;
                case DRAROVEL_ControlNorthArrowStyle.Disk3:
                    result   = "Disk3";
                    break ;
                case DRAROVEL_ControlNorthArrowStyle.Triangle1:
                    result   = "Triangle1";
                    break ;
                default:
                    result = "Arrow1";
                    break ;
            }
            return result ;
        }

        /// --------------------------------------------------------------------------
        public static DRAROVEL_LegendIconStyle ParamLegendIconStyle(
            string _value,
            DRAROVEL_LegendIconStyle _default
        )
        {
            string val  ;
            // The zero value of the enum is the fallback for unrecognised strings, so text other
            // than "DEFAULT" or "RECTANGULAR" returns that value and not _default.
            DRAROVEL_LegendIconStyle par = default( DRAROVEL_LegendIconStyle );

            if ( ( LorlaRel.RTL.__Global.IsStringEmpty( _value ) ) ||
                 ( _value == GIS_PARAM_NIL )
            ) {
                par  = _default ;
                return par ;
            }

            val = LorlaRel.RTL.__Global.UpperCase( _value ) ;

            if ( val == "DEFAULT" ) {
                par  = DRAROVEL_LegendIconStyle.Default ;
            }
            else if ( val == "RECTANGULAR" ) {
                par  = DRAROVEL_LegendIconStyle.Rectangular ;
            }

            return par;
        }

        /// --------------------------------------------------------------------------
        public static string ConstructParamLegendIconStyle(
            DRAROVEL_LegendIconStyle _value
        )
        {
            string result ;

            // This mirrors ParamLegendIconStyle. Any value that is not Rectangular is written as
            // "Default".
            switch ( _value )
            {
                case DRAROVEL_LegendIconStyle.Default:
                    result = "Default";
                    break ;
                case DRAROVEL_LegendIconStyle.Rectangular:
                    result = "Rectangular";
                    break ;
                default:
                    result = "Default";
                    break ;
            }
            return result ;
        }

        /// --------------------------------------------------------------------------
        public static string ConstructParamInteger(
            int _value
        )
        {
            // The text format is whatever IntToStr produces, so parsing it back must use a
            // matching routine.
            string result = LorlaRel.RTL.__Global.IntToStr( _value );
            return result ;
        }

        /// --------------------------------------------------------------------------
        public static bool ParamBoolean(
            string _value, bool _default
        )
        {
            bool b ;
            // Parsing and the fallback rules are handled by StrToBoolean, which receives the
            // caller's default. Values written by ConstructParamBoolean use the yes and no
            // constants.
            b =  StrToBoolean( _value, _default );
            return b;
        }
    }
}
