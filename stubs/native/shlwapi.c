/* Stands in for Windows' shlwapi.dll where the product calls it (003 data extraction: PathGetCharType on
   each character of an output file name): it classifies a character as the shell does for long file
   names: invalid (control characters, " < > |), a wildcard (* ?), a separator (\ / :) or valid, the last
   also valid in short (8.3) names unless it is one of the characters those exclude. */
#define GCT_INVALID 0
#define GCT_LFNCHAR 1
#define GCT_SHORTCHAR 2
#define GCT_WILD 4
#define GCT_SEPARATOR 8

unsigned int PathGetCharType(unsigned char ch)
{
	if (ch < 0x20 || ch == '"' || ch == '<' || ch == '>' || ch == '|') return GCT_INVALID;
	if (ch == '*' || ch == '?') return GCT_WILD;
	if (ch == '\\' || ch == '/' || ch == ':') return GCT_SEPARATOR;
	if (ch == ' ' || ch == ';' || ch == ',' || ch == '+' || ch == '=' || ch == '[' || ch == ']') return GCT_LFNCHAR;
	return GCT_LFNCHAR | GCT_SHORTCHAR;
}
