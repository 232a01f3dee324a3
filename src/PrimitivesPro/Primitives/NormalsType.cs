namespace PrimitivesPro.Primitives
{
    /// <summary>
    /// How the generators lay out wall vertices: Face gives each side its own vertices and a flat
    /// normal; Smooth shares one grid of vertices whose normals point away from the axis.
    /// </summary>
    public enum NormalsType
    {
        Face,
        Smooth
    }

    /// <summary>
    /// Where the mesh's pivot sits along its height. Bottom, the default, leaves the mesh as
    /// generated; Center and Top shift it down by half or all of its height.
    /// </summary>
    public enum PivotPosition
    {
        Bottom,
        Center,
        Top
    }
}
