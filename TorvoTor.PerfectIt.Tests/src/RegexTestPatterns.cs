/*
 * Holds one regular expression that spots text typical of a reference list.
 */
namespace TorvoTor.PerfectIt.Tests
{
    public static class RegexTestPatterns
    {
        public const string References =
            @"(\b(and [A-Z][a-z]{2,10} [A-Z][a-z]{2,10}[,\.]?[ ]{1,2}[\u2032\u2033\u2018\u201B\u201C]|[A-Z][a-z]([a-z]{1,}[,]? [A-Z]{1,2}[,\.]?[ ]?\(|[a-z]{1,}[,]? [A-Z]{1,2}, [A-Z][a-z]{2,} [A-Z]{1,2}[\., ]|[a-z]{1,}[,] [A-Z] and [A-Z][a-z]{2,}[,] [A-Z]\b|[a-z]{0,10}, [A-Z][A-Z]?[a-z]{0,10}[,\.][ ]{1,2}[\u2032\u2033\u2018\u201B\u201C]|[a-z]{1,10}, [A-Z][a-z]{2,10} \([0-9]{4,4})|[Vv]ol[\.]? [0-9]{1,3}|[0-9]([0-9]{3,3};[0-9]{1,3}|[0-9]{1,3}-[0-9]{2,4}|[0-9]{0,2}:[0-9]{1,3}|[0-9]{0,2}[;:\(][ ]?[0-9]))|http|[&]?[ ]?[A-Z][a-z]{2,}[,]? [A-Z][,\.][A-Z]?\.?[,]? | [A-Z]\. [A-Z][a-z]{2,10} (and|[\u2032\u2033\u2018\u201B\u201C]|\([0-9])|, ([0-9]{4,4}[\.,]|ed[s]?\.|[0-9]{4,4}\)|et\.[ ]?al\.)|pp[\.]?[ ]?[0-9]{1,3}[ ]?[-\u2013][ ]?[0-9]{1,3}|[a-z] [0-9]{1,3}:[ ]?[0-9]{1,3}-[0-9]{1,3}\b|Volume [0-9]{1,3}|(F(eb(ruary)?|all)|A(pril|u(tumn|g(ust)?))|Ma(rch|y)|J(an(uary)?|u(ne|ly))|S(pring|ummer|ept(ember)?)|Oct(ober)?|Nov(ember)?|Dec(ember)?|Winter)[\.]? [0-9]{4,4}\b[\.]?[ ]{0,3}\r|Press, [0-9]{4,4}| et al\b|\Weds\)|Issue [0-9]{1,3},|\(([0-9][0-9]?|[0-9]{4,4}[a-z]?|n\.d\.|[iI]n [Pp]ress)\))";
    }
}
