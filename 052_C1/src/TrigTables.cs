/// <summary>
/// Returns sine, cosine and tangent for whole degrees from 360-entry tables. Each table is built
/// from Math on its first use, with the degrees converted to radians. Any int is first reduced into
/// 0..359.
/// </summary>
internal class TrigTables {
    private static double[] cosTable;
    private static double[] sinTable;
    private static double[] tanTable;
    public static double CosDegrees(int degrees) {
        if (cosTable == null) {
            cosTable = new double[360];
            for (int i = 0; i < 360; i++) {
                cosTable[i] = System.Math.Cos(i * System.Math.PI / 180d);
            }
        }
        // Example: -30 % 360 is -30 in C#, so 360 is added to give 330; 725 gives 5.
        degrees %= 360;
        if (degrees < 0) {
            degrees += 360;
        }
        return cosTable[degrees];
    }
    public static double SinDegrees(int degrees) {
        if (sinTable == null) {
            sinTable = new double[360];
            for (int i = 0; i < 360; i++) {
                sinTable[i] = System.Math.Sin(i * System.Math.PI / 180d);
            }
        }
        degrees %= 360;
        if (degrees < 0) {
            degrees += 360;
        }
        return sinTable[degrees];
    }
    public static double TanDegrees(int degrees) {
        if (tanTable == null) {
            tanTable = new double[360];
            for (int i = 0; i < 360; i++) {
                // At 90 and 270 the radian value is not exact, so these entries hold very large
                // finite numbers rather than infinities.
                tanTable[i] = System.Math.Tan(i * System.Math.PI / 180d);
            }
        }
        degrees %= 360;
        if (degrees < 0) {
            degrees += 360;
        }
        return tanTable[degrees];
    }
}
