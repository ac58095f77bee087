# Turns aapt's R.java into the C# Resource class the Android code names:
#   public static final class id { public static final int x=0x7f...; }
# becomes, in namespace `ns` (awk -v ns=...),
#   public partial class Resource { public partial class Id { public const int x = 0x7f...; } }
# The nested class names are the ones Xamarin.Android gives them (attr -> Attribute, bool -> Boolean,
# dimen -> Dimension, anim -> Animation, the others with a capital first letter).
# Files before R.java (all optional):
#   a list of the res/ files (names.txt): a file resource keeps its name's case (aapt sees it lowercased);
#   the project's designer files (*.cs): a constant they already declare is left out, and so is a
#   class left with none.
BEGIN {
	name["attr"] = "Attribute"; name["bool"] = "Boolean"; name["dimen"] = "Dimension"; name["anim"] = "Animation"
	last = ARGV[ARGC - 1]
	print "// Made at build time from aapt's R.java (build/AndroidResources.targets); do not edit."
	print "namespace " ns
	print "{"
	print "\tpublic partial class Resource"
	print "\t{"
}
FILENAME != last && FILENAME ~ /names\.txt$/ {
	n = split($0, p, "/"); dir = p[n - 1]; sub(/-.*/, "", dir); base = p[n]; sub(/\.[^.]*$/, "", base)
	orig[dir "/" tolower(base)] = base
	next
}
FILENAME != last {
	if (match($0, /class [A-Za-z_]+/)) cls = substr($0, RSTART + 6, RLENGTH - 6)
	if (match($0, /const int [A-Za-z0-9_]+/)) have[cls "." substr($0, RSTART + 10, RLENGTH - 10)] = 1
	next
}
/^    public static final class [a-z_]+ \{/ {
	type = $5
	cs = (type in name) ? name[type] : toupper(substr(type, 1, 1)) substr(type, 2)
	body = ""
}
/^        public static final int [A-Za-z0-9_]+=/ {
	split($5, kv, "=")
	sub(/;$/, "", kv[2])
	if ((type "/" kv[1]) in orig) kv[1] = orig[type "/" kv[1]]
	if (!((cs "." kv[1]) in have)) body = body "\t\t\tpublic const int " kv[1] " = " kv[2] ";\n"
}
/^    }$/ && body != "" { printf "\t\tpublic partial class %s\n\t\t{\n%s\t\t}\n", cs, body }
END {
	print "\t}"
	print "}"
}
