// Stand-in declarations of the MSVC standard library types the program names, at their
// 32-bit sizes. Two-letter names are the containers, iterators and tree nodes as the program
// spells them.
using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// Each struct here is only an empty block of its byte size, with no constructor, destructor or
    /// members, unlike the standard library classes, so nothing is set up or torn down when one is
    /// created; the program's helpers fill and read their bytes by offset.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct am { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ah { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ai { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct al { }
    [StructLayout(LayoutKind.Sequential, Size = 192)] internal struct ao { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct av { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct aw { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct ax { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct ay { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct az { }
    [StructLayout(LayoutKind.Sequential, Size = 96)] internal struct bc { }
    [StructLayout(LayoutKind.Sequential, Size = 88)] internal struct bd { }
    [StructLayout(LayoutKind.Sequential, Size = 56)] internal struct be { }
    [StructLayout(LayoutKind.Sequential, Size = 80)] internal struct bf { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct bg { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct bh { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct bi { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct bj { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct bk { }
    [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct bm { }
    [StructLayout(LayoutKind.Sequential, Size = 52)] internal struct bn { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct bo { }
    [StructLayout(LayoutKind.Sequential, Size = 100)] internal struct bp { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct bq { }
    [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct br { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct cb { }
    [StructLayout(LayoutKind.Sequential, Size = 192)] internal struct dq { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct dr { }
    [StructLayout(LayoutKind.Sequential, Size = 88)] internal struct ds { internal enum _Initfl { _Newfl, _Openfl, _Closefl } }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct ef { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct eg { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct eh { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ei { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ej { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ek { }
    [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct hc { }
    [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct hi { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct hj { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct hk { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct ia { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct ib { }
    [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct ie { }
    [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct ih { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ii { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ik { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct il { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ij { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct ir { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct it { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct iw { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ix { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct ja { }
    [StructLayout(LayoutKind.Sequential, Size = 20)] internal struct jb { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct jc { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct je { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct jh { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct jl { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct jm { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct jn { }
    [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct jp { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct jq { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct js { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct jt { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ju { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct jv { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct lh { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct li { }
    [StructLayout(LayoutKind.Sequential, Size = 44)] internal struct lk { }
    [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct ll { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct lm { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct ln { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct lp { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct lu { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct gu { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct at { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct codecvt_base { }
    [StructLayout(LayoutKind.Sequential, Size = 56)] internal struct ios_base { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct _Fac_node { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct _Facet_base { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct locale
    {
        [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct id { }
        [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct facet { }
        [StructLayout(LayoutKind.Sequential, Size = 20)] internal struct _Locimp { }
    }
}
