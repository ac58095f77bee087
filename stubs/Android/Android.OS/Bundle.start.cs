// Stands in for Android.OS.Bundle's int values (Mono.Android): PutInt, GetInt and ContainsKey.
using System.Collections.Generic;

namespace Android.OS
{
    public partial class Bundle
    {

    }
}
