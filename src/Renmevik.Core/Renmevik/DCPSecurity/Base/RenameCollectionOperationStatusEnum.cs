namespace Renmevik.DCPSecurity.Base
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Status of the operation Rename collection
    /// </summary>
    [DataContract(Namespace = "http://services.example/2013/PlatformServices2013", 
                   Name = "RenameCollectionOperationStatusEnum")]
    public enum RenameCollectionOperationStatusEnum
    {
        /// <summary>
        /// Operation succeeded
        /// </summary>
        [EnumMember]
        Ok,

        /// <summary>
        /// The specified collection name is already in use
        /// </summary>
        [EnumMember]
        CollectionNameAlreadyInUse,

        /// <summary>
        /// The collection name syntax is incorrect
        /// </summary>
        [EnumMember]
        CollectionNameSyntaxIncorrect,

        /// <summary>
        /// Operation failed generally
        /// </summary>
        [EnumMember]
        NotOk = 99,
    }
}
