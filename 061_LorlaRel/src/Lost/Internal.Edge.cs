namespace Internal
{
  /// <summary>
  /// Edge of the polygonizer UtilityPolygonize (written from its use): the indexes of its start
  /// and end node and its length.
  /// </summary>
  internal class Edge
  {
    public int beg ;
    public int end ;
    public double len ;
  }
}
