/*
 * Three expression functions, HSL, AHSV and HSV, turn colour components popped from the evaluation
 * stack into a packed ARGB colour returned as a float. A NaN in any component makes the result
 * NaN.
 */
namespace Internal {
    internal class HslColorFunction : ExpressionFunction {
        public HslColorFunction() {
            Protection.RuntimeLoader.Initialize();
            SdkInitializer.EnsureInitialized();
            FunctionName = "HSL";
        }
        /// <summary>
        /// Arguments are popped in reverse, so the last argument, lightness, is on top and hue
        /// comes off last.
        /// </summary>
        public override float Evaluate(ExpressionStack stack) {
            float lightness = stack.Pop();
            float saturation = stack.Pop();
            float hue = stack.Pop();
            if (LorlaRel.RTL.__Global.IsNan(hue) || LorlaRel.RTL.__Global.IsNan(saturation) || LorlaRel.RTL.__Global.IsNan(lightness)) {
                return float.NaN;
            }
            // The colour's ARGB value is cast to int and then converted to float as the function's
            // numeric result.
            return (float)(1d * (int)LorlaRel.RENNORIX.DRAROVEL_Color.FromHSL(hue, saturation, lightness).ToARGB());
        }
    }
}
namespace Internal {
    internal class AhsvColorFunction : ExpressionFunction {
        public AhsvColorFunction() {
            Protection.RuntimeLoader.Initialize();
            SdkInitializer.EnsureInitialized();
            FunctionName = "AHSV";
        }
        /// <summary>
        /// AHSV takes four arguments with alpha first, so alpha is popped last; all four are
        /// checked for NaN before the conversion.
        /// </summary>
        public override float Evaluate(ExpressionStack stack) {
            float value = stack.Pop();
            float saturation = stack.Pop();
            float hue = stack.Pop();
            float alpha = stack.Pop();
            if (LorlaRel.RTL.__Global.IsNan(alpha) || LorlaRel.RTL.__Global.IsNan(hue) || LorlaRel.RTL.__Global.IsNan(saturation) || LorlaRel.RTL.__Global.IsNan(value)) {
                return float.NaN;
            }
            return (float)(1d * (int)LorlaRel.RENNORIX.DRAROVEL_Color.FromAHSV(alpha, hue, saturation, value).ToARGB());
        }
    }
}
namespace Internal {
    internal class HsvColorFunction : ExpressionFunction {
        public HsvColorFunction() {
            Protection.RuntimeLoader.Initialize();
            SdkInitializer.EnsureInitialized();
            FunctionName = "HSV";
        }
        /// <summary>
        /// Same pop order as HSL, with value in place of lightness.
        /// </summary>
        public override float Evaluate(ExpressionStack stack) {
            float value = stack.Pop();
            float saturation = stack.Pop();
            float hue = stack.Pop();
            if (LorlaRel.RTL.__Global.IsNan(hue) || LorlaRel.RTL.__Global.IsNan(saturation) || LorlaRel.RTL.__Global.IsNan(value)) {
                return float.NaN;
            }
            return (float)(1d * (int)LorlaRel.RENNORIX.DRAROVEL_Color.FromHSV(hue, saturation, value).ToARGB());
        }
    }
}
