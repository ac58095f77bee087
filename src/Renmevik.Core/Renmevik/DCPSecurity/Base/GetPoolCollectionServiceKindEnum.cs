namespace Renmevik.DCPSecurity.Base {
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    using System.Diagnostics.CodeAnalysis;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetPoolCollectionServiceKindEnum", Namespace="http://www.renmevik.com/2013/PlatformServices2013")]
    public enum GetPoolCollectionServiceKindEnum {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Upload = 0,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Tagging = 1,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DocumentUpload = 2,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DocumentDownload = 3,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotebookUpload = 4,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotebookDownload = 5,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        TaggingTemplateUpload = 6,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        TaggingTemplateDownload = 7,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DocumentMassUpload = 8,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DocumentUploadToChannels = 9,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DocumentUploadToMyRenmevik = 10,
    }
}
