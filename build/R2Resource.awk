# Turns aapt's R.java into the C# Resource class the Android code names:
#   public static final class id { public static final int x=0x7f...; }
# becomes, in namespace `ns` (awk -v ns=...),
#   public partial class Resource { public partial class Id { public const int x = 0x7f...; } }
# The nested class names are the ones Xamarin.Android gives them (attr -> Attribute, bool -> Boolean,
# dimen -> Dimension, anim -> Animation, the others with a capital first letter).
BEGIN {
	name["attr"] = "Attribute"; name["bool"] = "Boolean"; name["dimen"] = "Dimension"; name["anim"] = "Animation"
	print "// Made at build time from aapt's R.java (build/AndroidResources.targets); do not edit."
	print "namespace " ns
	print "{"
	print "\tpublic partial class Resource"
	print "\t{"
}
/^    public static final class [a-z_]+ \{/ {
	type = $5
	cs = (type in name) ? name[type] : toupper(substr(type, 1, 1)) substr(type, 2)
	print "\t\tpublic partial class " cs
	print "\t\t{"
}
/^        public static final int [A-Za-z0-9_]+=/ {
	split($5, kv, "=")
	sub(/;$/, "", kv[2])
	print "\t\t\tpublic const int " kv[1] " = " kv[2] ";"
}
/^    }$/ { print "\t\t}" }
END {
	print "\t}"
	print "}"
}
