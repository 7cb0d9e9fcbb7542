namespace Corgi.GameLogic
{
    /// <summary>
    /// Members take implicit values from 0 in order, so inserting one shifts every later value.
    /// </summary>
    public enum LiverType
    {
        a, b, c, d, e, f, g, h, i, j, k, l, m, n, o, p, q, r, s, t, u, v, w, x, y, z,
        aa, ab, ac, ad, ae, af,
        ba, bb, bc, bd, be, bf, bg, bh, bi
    }
}
