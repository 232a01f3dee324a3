/*
 * Empty abstract base shared by the helix, hollow cone and plane generators.
 */
namespace PrimitivesPro.Primitives
{
    public abstract class Primitive
    {
    }
}
