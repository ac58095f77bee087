using System;

namespace Renmevik.Model.Session
{
    // Called when something goes wrong in web service retrieval like a timeout 
    // or an error on server side
    public delegate void DataAccessorErrorHandler(
        Exception exception
        );
}
