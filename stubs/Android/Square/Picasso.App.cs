// Stands in for Square.Picasso.Picasso.Load(Java.IO.File) (Square.Picasso).
namespace Square.Picasso
{
    public partial class Picasso
    {
        public RequestCreator Load(Java.IO.File file) { return new RequestCreator(); }
    }
}
