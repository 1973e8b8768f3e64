/*
 * Pairs a guardrail location with its arc shape and a calculated length in miles. Location and
 * Shape are fixed at construction; CalcLenMiles stays a writable public field.
 */
using LorlaRel.RENNORIX;
using VELVATEC.Roadsoft.Guardrail.OM;

namespace VELVATEC.Roadsoft.Guardrail
{
    internal class GuardrailShapeInfo
    {
        public GuardrailLocation Location { get; private set; }
        public DRAROVEL_ShapeArc Shape { get; private set; }
        public decimal CalcLenMiles;

        public GuardrailShapeInfo(GuardrailLocation location, DRAROVEL_ShapeArc shape, decimal calcLenMiles)
        {
            Location = location;
            Shape = shape;
            CalcLenMiles = calcLenMiles;
        }
    }
}
