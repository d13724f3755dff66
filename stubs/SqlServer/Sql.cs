// Stand-in for Microsoft SQL Server used to run the program on Linux.
// T-SQL lexer, statement splitter (T-SQL style, without semicolons) and IF/ELSE/BEGIN..END parser.
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn;

enum TK { Word, Ident, Str, Num, Var, Sym, Raw }

sealed class Tok
{
    public TK K; public string V = ""; public bool Sp = true; public int Pos, End;
    public bool Is(string w) => K == TK.Word && string.Equals(V, w, StringComparison.OrdinalIgnoreCase);
    public bool IsSym(string s) => K == TK.Sym && V == s;
    public bool IsName => K == TK.Word || K == TK.Ident;
    public static Tok Raw(string s) => new() { K = TK.Raw, V = s };
    public static Tok Sym(string s) => new() { K = TK.Sym, V = s };
    public override string ToString() => K switch
    {
        TK.Ident => V.Contains(']') ? "\"" + V.Replace("\"", "\"\"") + "\"" : "[" + V + "]",
        TK.Str => "'" + V.Replace("'", "''") + "'",
        _ => V
    };
}

abstract class Node { }
sealed class Simple : Node { public List<Tok> T = new(); }
sealed class IfNode : Node { public List<Tok> Cond; public Node Then, Else; }
sealed class Block : Node { public List<Node> Body = new(); }

static class Sql
{
    public static List<Tok> Lex(string s)
    {
        var r = new List<Tok>();
        int i = 0, n = s.Length; bool sp = false;
        while (i < n)
        {
            char c = s[i];
            if (char.IsWhiteSpace(c)) { sp = true; i++; continue; }
            if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; sp = true; continue; }
            if (c == '/' && i + 1 < n && s[i + 1] == '*')
            {
                int depth = 0;
                while (i < n)
                {
                    if (i + 1 < n && s[i] == '/' && s[i + 1] == '*') { depth++; i += 2; }
                    else if (i + 1 < n && s[i] == '*' && s[i + 1] == '/') { i += 2; if (--depth == 0) break; }
                    else i++;
                }
                sp = true; continue;
            }
            var t = new Tok { Pos = i, Sp = sp }; sp = false;
            // The N prefix is skipped, so N'x' and 'x' give the same Str token, and Render writes
            // both without the prefix. SQL Server keeps the Unicode and non-Unicode literals
            // distinct.
            if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\''))
            {
                if (c != '\'') i++;
                var sb = new StringBuilder(); i++;
                while (i < n)
                {
                    if (s[i] == '\'') { if (i + 1 < n && s[i + 1] == '\'') { sb.Append('\''); i += 2; continue; } i++; break; }
                    sb.Append(s[i++]);
                }
                t.K = TK.Str; t.V = sb.ToString();
            }
            else if (c == '[' || c == '"')
            {
                // A double-quoted name is always read as an identifier here, as under SQL Server's
                // default QUOTED_IDENTIFIER ON. SQL Server reads it as a string literal when that
                // setting is OFF.
                char close = c == '[' ? ']' : '"';
                var sb = new StringBuilder(); i++;
                while (i < n)
                {
                    if (s[i] == close) { if (i + 1 < n && s[i + 1] == close) { sb.Append(close); i += 2; continue; } i++; break; }
                    sb.Append(s[i++]);
                }
                t.K = TK.Ident; t.V = sb.ToString();
            }
            else if (c == '@')
            {
                int st = i; i++;
                while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '@' || s[i] == '#' || s[i] == '$')) i++;
                t.K = TK.Var; t.V = s[st..i];
            }
            else if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1])))
            {
                int st = i;
                if (c == '0' && i + 1 < n && (s[i + 1] == 'x' || s[i + 1] == 'X')) { i += 2; while (i < n && Uri.IsHexDigit(s[i])) i++; }
                else
                {
                    while (i < n && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                    if (i < n && (s[i] == 'e' || s[i] == 'E') && i + 1 < n && (char.IsDigit(s[i + 1]) || ((s[i + 1] == '-' || s[i + 1] == '+') && i + 2 < n && char.IsDigit(s[i + 2]))))
                    { i += 2; while (i < n && char.IsDigit(s[i])) i++; }
                }
                t.K = TK.Num; t.V = s[st..i];
            }
            else if (char.IsLetter(c) || c == '_' || c == '#')
            {
                int st = i;
                while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '#' || s[i] == '$')) i++;
                t.K = TK.Word; t.V = s[st..i];
            }
            else
            {
                string two = i + 1 < n ? s.Substring(i, 2) : "";
                if (two is "<>" or "!=" or "<=" or ">=" or "||" or "!<" or "!>") { t.V = two; i += 2; }
                else { t.V = c.ToString(); i++; }
                t.K = TK.Sym;
            }
            t.End = i; r.Add(t);
        }
        return r;
    }

    public static string Render(IEnumerable<Tok> toks)
    {
        var sb = new StringBuilder(); Tok prev = null;
        foreach (var t in toks)
        {
            if (prev != null && (t.Sp || t.K == TK.Raw || prev.K == TK.Raw || (Wordish(prev) && Wordish(t)))) sb.Append(' ');
            sb.Append(t.ToString()); prev = t;
        }
        return sb.ToString();
    }
    static bool Wordish(Tok t) => t.K is TK.Word or TK.Num or TK.Var or TK.Str or TK.Ident;

    /// <summary>Index of the parenthesis closing the one at index open.</summary>
    public static int Match(List<Tok> t, int open)
    {
        int d = 0;
        for (int i = open; i < t.Count; i++)
        {
            if (t[i].IsSym("(")) d++;
            else if (t[i].IsSym(")") && --d == 0) return i;
        }
        // An unclosed parenthesis yields the last token's index here. SQL Server raises a syntax
        // error instead.
        return t.Count - 1;
    }

    /// <summary>
    /// Only a bare GO line, optionally followed by a comment, separates batches. A line such as GO
    /// 3, which sqlcmd runs as a repeat count, is not matched and stays in the batch text.
    /// </summary>
    static readonly Regex GoLine = new(@"^[ \t]*GO[ \t]*(?:--[^\n]*)?\r?$", RegexOptions.IgnoreCase | RegexOptions.Multiline);
    public static string[] SplitGo(string text) => GoLine.Split(text);

    static readonly HashSet<string> StmtKw = new(StringComparer.OrdinalIgnoreCase)
    {
        "SELECT", "INSERT", "UPDATE", "DELETE", "CREATE", "ALTER", "DROP", "USE", "EXEC", "EXECUTE", "SET", "IF", "ELSE",
        "BEGIN", "END", "DECLARE", "PRINT", "WHILE", "RETURN", "TRUNCATE", "COMMIT", "ROLLBACK", "WITH", "MERGE", "GRANT", "DBCC"
    };

    /// <summary>Splits a batch into statement pieces. IF pieces hold the condition; ELSE/BEGIN/END stand alone.</summary>
    public static List<List<Tok>> Split(List<Tok> t)
    {
        // Statement boundaries are guessed from the leading keywords in StmtKw plus the exceptions
        // in Continues, not from the full grammar SQL Server parses. A statement that starts with
        // a keyword missing from StmtKw is appended to the previous piece.
        var res = new List<List<Tok>>();
        List<Tok> cur = null; int depth = 0, caseDepth = 0; bool sawSet = false, sawSel = false;
        void Close() { if (cur != null && cur.Count > 0) res.Add(cur); cur = null; }
        for (int i = 0; i < t.Count; i++)
        {
            var x = t[i];
            if (x.IsSym(";") && depth == 0) { Close(); continue; }
            if (x.K == TK.Word)
            {
                string u = x.V.ToUpperInvariant();
                if (u == "CASE") caseDepth++;
                else if (u == "END" && caseDepth > 0) { caseDepth--; (cur ??= new()).Add(x); continue; }
                else if (depth == 0 && caseDepth == 0 && StmtKw.Contains(u) && !Continues(cur, u, t, i, ref sawSet, ref sawSel))
                {
                    Close(); cur = new List<Tok> { x }; sawSet = sawSel = false;
                    // BEGIN or END followed by TRAN, TRANSACTION, TRY or CATCH stays an ordinary
                    // piece, so ParseStmt never builds a block for it. TRY/CATCH bodies are
                    // therefore not grouped with their handler as SQL Server does.
                    bool tran = i + 1 < t.Count && (t[i + 1].Is("TRAN") || t[i + 1].Is("TRANSACTION") || t[i + 1].Is("TRY") || t[i + 1].Is("CATCH"));
                    if (u == "ELSE" || (u == "END" && !tran) || (u == "BEGIN" && !tran)) Close();
                    continue;
                }
            }
            if (x.IsSym("(")) depth++; else if (x.IsSym(")")) depth--;
            (cur ??= new()).Add(x);
        }
        Close();
        return res;
    }

    static bool Continues(List<Tok> cur, string u, List<Tok> t, int i, ref bool sawSet, ref bool sawSel)
    {
        if (cur == null || cur.Count == 0) return false;
        string h = cur[0].V.ToUpperInvariant();
        var prev = cur[^1];
        if (u == "SELECT" && (prev.Is("UNION") || prev.Is("ALL") || prev.Is("EXCEPT") || prev.Is("INTERSECT") || prev.Is("AS"))) return true;
        if (u == "ROLLBACK" && prev.Is("WITH")) return true;
        if ((u == "DELETE" || u == "UPDATE") && prev.Is("ON")) return true;
        if (u == "WITH" && (h == "ALTER" || h == "CREATE" || h == "SET" || h == "DROP")) return true;
        if (u == "WITH" && h == "SELECT") return true;
        if (h == "WITH" && (u == "SELECT" || u == "INSERT" || u == "UPDATE" || u == "DELETE") && !sawSel) { sawSel = true; return true; }
        if (h == "UPDATE" && u == "SET" && !sawSet) { sawSet = true; return true; }
        if (h == "ALTER" && (u == "SET" || u == "DROP")) return true;
        if (h == "INSERT" && (u == "SELECT" || u == "EXEC" || u == "EXECUTE") && !sawSel && !cur.Any(x => x.Is("VALUES"))) { sawSel = true; return true; }
        return false;
    }

    public static List<Node> Parse(List<Tok> toks)
    {
        var pieces = Split(toks);
        var res = new List<Node>(); int i = 0;
        while (i < pieces.Count) res.Add(ParseStmt(pieces, ref i));
        return res;
    }

    static Node ParseStmt(List<List<Tok>> p, ref int i)
    {
        if (i >= p.Count) throw new SqlErr(102, "Incorrect syntax near the end of the batch.");
        var piece = p[i++];
        var h = piece[0];
        if (h.Is("IF"))
        {
            if (piece.Count < 2) throw new SqlErr(102, "Incorrect syntax near 'IF'.");
            var n = new IfNode { Cond = piece.GetRange(1, piece.Count - 1) };
            n.Then = ParseStmt(p, ref i);
            if (i < p.Count && p[i][0].Is("ELSE")) { i++; n.Else = ParseStmt(p, ref i); }
            return n;
        }
        if (h.Is("BEGIN") && piece.Count == 1)
        {
            var b = new Block();
            while (true)
            {
                if (i >= p.Count) throw new SqlErr(102, "Incorrect syntax near the end of the batch (missing END).");
                if (p[i][0].Is("END") && p[i].Count == 1) { i++; return b; }
                b.Body.Add(ParseStmt(p, ref i));
            }
        }
        if ((h.Is("END") || h.Is("ELSE")) && piece.Count == 1) throw new SqlErr(156, $"Incorrect syntax near the keyword '{h.V.ToUpperInvariant()}'.");
        return new Simple { T = piece };
    }

    /// <summary>Reads a dotted name at t[i] (db.schema.name, schema..name); returns the parts (null for empty).</summary>
    public static List<Tok> Dotted(List<Tok> t, ref int i)
    {
        var parts = new List<Tok> { t[i] };
        while (i + 1 < t.Count && t[i + 1].IsSym("."))
        {
            if (i + 2 < t.Count && t[i + 2].IsName) { parts.Add(t[i + 2]); i += 2; }
            else if (i + 2 < t.Count && t[i + 2].IsSym(".")) { parts.Add(null); i += 1; }
            else break;
        }
        return parts;
    }

    static readonly HashSet<string> NotAlias = new(StringComparer.OrdinalIgnoreCase) { "END", "NULL", "ELSE", "THEN", "AND", "OR", "NOT", "ASC", "DESC" };

    /// <summary>The select list of a SELECT: per item its alias, a type hint (int/datetime) and whether it is a plain column.</summary>
    public static List<(string alias, string hint, bool simple)> SelectItems(List<Tok> t)
    {
        if (t.Count == 0 || !t[0].Is("SELECT")) return null;
        int i = 1, n = t.Count;
        if (i < n && (t[i].Is("DISTINCT") || t[i].Is("ALL"))) i++;
        if (i < n && t[i].Is("TOP"))
        {
            i++; if (i < n && t[i].IsSym("(")) i = Match(t, i) + 1; else i++;
            if (i < n && t[i].Is("PERCENT")) i++;
        }
        var items = new List<(string, string, bool)>(); var cur = new List<Tok>(); int depth = 0;
        for (; i < n; i++)
        {
            var x = t[i];
            if (depth == 0 && (x.Is("FROM") || x.Is("INTO") || x.Is("WHERE") || x.Is("GROUP") || x.Is("ORDER") || x.Is("UNION") || x.Is("HAVING") || x.Is("EXCEPT") || x.Is("INTERSECT"))) break;
            if (x.IsSym("(")) depth++; else if (x.IsSym(")")) depth--;
            if (depth == 0 && x.IsSym(",")) { if (Star(cur)) return null; items.Add(Item(cur)); cur = new(); continue; }
            cur.Add(x);
        }
        if (Star(cur)) return null;
        if (cur.Count > 0) items.Add(Item(cur));
        return items;
    }

    static bool Star(List<Tok> c) => c.Count > 0 && c[^1].IsSym("*") && (c.Count == 1 || c[^2].IsSym("."));

    static (string, string, bool) Item(List<Tok> c)
    {
        string alias = null;
        if (c.Count >= 3 && c[^2].Is("AS") && (c[^1].IsName || c[^1].K == TK.Str)) { alias = c[^1].V; c = c.GetRange(0, c.Count - 2); }
        else if (c.Count >= 3 && c[1].IsSym("=") && c[0].IsName) { alias = c[0].V; c = c.GetRange(2, c.Count - 2); }
        else if (c.Count >= 2 && (c[^1].K == TK.Ident || (c[^1].K == TK.Word && !NotAlias.Contains(c[^1].V))) && (c[^2].IsSym(")") || c[^2].IsName || c[^2].K is TK.Str or TK.Num))
        { alias = c[^1].V; c = c.GetRange(0, c.Count - 1); }
        bool simple = c.Count > 0 && c.Select((x, k) => k % 2 == 0 ? x.IsName : x.IsSym(".")).All(b => b) && c.Count % 2 == 1;
        string hint = null;
        if (c.Count > 0 && c[0].K == TK.Word)
        {
            var u = c[0].V.ToUpperInvariant();
            // Hints come only from these few leading function names and two variables. Every other
            // expression gets no hint, while SQL Server derives a type for each one.
            if (u is "GETDATE" or "SYSDATETIME" or "GETUTCDATE" or "CURRENT_TIMESTAMP") hint = "datetime";
            else if (u is "COUNT" or "LEN" or "DATALENGTH" or "CHARINDEX") hint = "int";
        }
        if (c.Count == 1 && c[0].K == TK.Var && (c[0].V.Equals("@@IDENTITY", StringComparison.OrdinalIgnoreCase) || c[0].V.Equals("@@ROWCOUNT", StringComparison.OrdinalIgnoreCase))) hint = "int";
        return (alias, hint, simple);
    }
}
