/*
 * Defines the update web service's request and response messages for the WCF client. Each request
 * class is sent as an element named after its operation in the urn:UpdateManagerClientService
 * namespace, holding its parameters as unqualified child elements in the sequence Order gives.
 * Each response is read from an element named after the operation plus Response, holding one
 * string element named return. Even the firmware release dates arrive as that single string.
 */
namespace UpdateManager.UpdateWebservice {
    using System.ServiceModel;

    /// <summary>
    /// The update web service's contract as its client calls it: document/literal SOAP
    /// operations, each in a synchronous and a task-based form.
    /// </summary>
    [XmlSerializerFormat(SupportFaults=true)]
    [ServiceContract(Namespace="urn:UpdateManagerClientService")]
    public interface UpdateManagerClientServicePortType {

        /// <summary>
        /// The synchronous and task-based forms share one Action, so WCF treats them as the same
        /// operation and sends the same SOAP request; ReplyAction "*" lets a reply with any action
        /// be accepted.
        /// </summary>
        [OperationContract(Action="urn:UpdateManagerClientService#getVersion", ReplyAction="*")]
        getVersionResponse getVersion(getVersionRequest request);

        [OperationContract(Action="urn:UpdateManagerClientService#getVersion", ReplyAction="*")]
        System.Threading.Tasks.Task<getVersionResponse> getVersionAsync(getVersionRequest request);

        [OperationContract(Action="urn:UpdateManagerClientService#getVersionDescription", ReplyAction="*")]
        getVersionDescriptionResponse getVersionDescription(getVersionDescriptionRequest request);

        [OperationContract(Action="urn:UpdateManagerClientService#getVersionDescription", ReplyAction="*")]
        System.Threading.Tasks.Task<getVersionDescriptionResponse> getVersionDescriptionAsync(getVersionDescriptionRequest request);

        [OperationContract(Action="urn:UpdateManagerClientService#getFileUri", ReplyAction="*")]
        getFileUriResponse getFileUri(getFileUriRequest request);

        [OperationContract(Action="urn:UpdateManagerClientService#getFileUri", ReplyAction="*")]
        System.Threading.Tasks.Task<getFileUriResponse> getFileUriAsync(getFileUriRequest request);

        /// <summary>
        /// Release dates are asked for by package alone, with no version or language.
        /// </summary>
        [OperationContract(Action="urn:UpdateManagerClientService#getFirmwareReleaseDates", ReplyAction="*")]
        getFirmwareReleaseDatesResponse getFirmwareReleaseDates(getFirmwareReleaseDatesRequest request);

        [OperationContract(Action="urn:UpdateManagerClientService#getFirmwareReleaseDates", ReplyAction="*")]
        System.Threading.Tasks.Task<getFirmwareReleaseDatesResponse> getFirmwareReleaseDatesAsync(getFirmwareReleaseDatesRequest request);

        [OperationContract(Action="urn:UpdateManagerClientService#getFirmwareReleaseDescription", ReplyAction="*")]
        getFirmwareReleaseDescriptionResponse getFirmwareReleaseDescription(getFirmwareReleaseDescriptionRequest request);

        [OperationContract(Action="urn:UpdateManagerClientService#getFirmwareReleaseDescription", ReplyAction="*")]
        System.Threading.Tasks.Task<getFirmwareReleaseDescriptionResponse> getFirmwareReleaseDescriptionAsync(getFirmwareReleaseDescriptionRequest request);

        /// <summary>
        /// Unlike getFirmwareReleaseDescription, this request carries no language element.
        /// </summary>
        [OperationContract(Action="urn:UpdateManagerClientService#getFirmwareReleaseFileUri", ReplyAction="*")]
        getFirmwareReleaseFileUriResponse getFirmwareReleaseFileUri(getFirmwareReleaseFileUriRequest request);

        [OperationContract(Action="urn:UpdateManagerClientService#getFirmwareReleaseFileUri", ReplyAction="*")]
        System.Threading.Tasks.Task<getFirmwareReleaseFileUriResponse> getFirmwareReleaseFileUriAsync(getFirmwareReleaseFileUriRequest request);
    }

    /// <summary>
    /// IsWrapped=true places the body members inside a getVersion element in the service namespace,
    /// the wrapped form a document/literal operation uses.
    /// </summary>
    [MessageContract(WrapperName="getVersion", WrapperNamespace="urn:UpdateManagerClientService", IsWrapped=true)]
    public class getVersionRequest {

        /// <summary>
        /// An empty Namespace leaves the element unqualified, so it is written as package without
        /// the urn namespace; changing it changes the XML the service receives.
        /// </summary>
        [MessageBodyMember(Namespace="", Order=0)]
        public string package;
    }

    [MessageContract(WrapperName="getVersionResponse", WrapperNamespace="urn:UpdateManagerClientService", IsWrapped=true)]
    public class getVersionResponse {

        /// <summary>
        /// Prefixed with @ because return is a C# keyword; the element on the wire is named return.
        /// </summary>
        [MessageBodyMember(Namespace="", Order=0)]
        public string @return;
    }

    [MessageContract(WrapperName="getVersionDescription", WrapperNamespace="urn:UpdateManagerClientService", IsWrapped=true)]
    public class getVersionDescriptionRequest {

        /// <summary>
        /// Order 0 to 2 fixes the XML sequence package, version, language; moving the fields in the
        /// class changes nothing, while changing Order does.
        /// </summary>
        [MessageBodyMember(Namespace="", Order=0)]
        public string package;

        [MessageBodyMember(Namespace="", Order=1)]
        public string version;

        [MessageBodyMember(Namespace="", Order=2)]
        public string language;
    }

    [MessageContract(WrapperName="getVersionDescriptionResponse", WrapperNamespace="urn:UpdateManagerClientService", IsWrapped=true)]
    public class getVersionDescriptionResponse {

        [MessageBodyMember(Namespace="", Order=0)]
        public string @return;
    }

    [MessageContract(WrapperName="getFileUri", WrapperNamespace="urn:UpdateManagerClientService", IsWrapped=true)]
    public class getFileUriRequest {

        [MessageBodyMember(Namespace="", Order=0)]
        public string package;
    }

    [MessageContract(WrapperName="getFileUriResponse", WrapperNamespace="urn:UpdateManagerClientService", IsWrapped=true)]
    public class getFileUriResponse {

        [MessageBodyMember(Namespace="", Order=0)]
        public string @return;
    }

    [MessageContract(WrapperName="getFirmwareReleaseDates", WrapperNamespace="urn:UpdateManagerClientService", IsWrapped=true)]
    public class getFirmwareReleaseDatesRequest {

        [MessageBodyMember(Namespace="", Order=0)]
        public string package;
    }

    [MessageContract(WrapperName="getFirmwareReleaseDatesResponse", WrapperNamespace="urn:UpdateManagerClientService", IsWrapped=true)]
    public class getFirmwareReleaseDatesResponse {

        /// <summary>
        /// The list of release dates is carried as this one string.
        /// </summary>
        [MessageBodyMember(Namespace="", Order=0)]
        public string @return;
    }

    [MessageContract(WrapperName="getFirmwareReleaseDescription", WrapperNamespace="urn:UpdateManagerClientService", IsWrapped=true)]
    public class getFirmwareReleaseDescriptionRequest {

        [MessageBodyMember(Namespace="", Order=0)]
        public string package;

        [MessageBodyMember(Namespace="", Order=1)]
        public string version;

        [MessageBodyMember(Namespace="", Order=2)]
        public string language;
    }

    [MessageContract(WrapperName="getFirmwareReleaseDescriptionResponse", WrapperNamespace="urn:UpdateManagerClientService", IsWrapped=true)]
    public class getFirmwareReleaseDescriptionResponse {

        [MessageBodyMember(Namespace="", Order=0)]
        public string @return;
    }

    [MessageContract(WrapperName="getFirmwareReleaseFileUri", WrapperNamespace="urn:UpdateManagerClientService", IsWrapped=true)]
    public class getFirmwareReleaseFileUriRequest {

        [MessageBodyMember(Namespace="", Order=0)]
        public string package;

        /// <summary>
        /// Only two members, Order 0 and 1, so no language element is sent.
        /// </summary>
        [MessageBodyMember(Namespace="", Order=1)]
        public string version;
    }

    [MessageContract(WrapperName="getFirmwareReleaseFileUriResponse", WrapperNamespace="urn:UpdateManagerClientService", IsWrapped=true)]
    public class getFirmwareReleaseFileUriResponse {

        [MessageBodyMember(Namespace="", Order=0)]
        public string @return;
    }
}
