namespace UpdateManager.UpdateWebservice {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class UpdateManagerClientServicePortTypeClient : System.ServiceModel.ClientBase<UpdateManagerClientServicePortType>, UpdateManagerClientServicePortType {
        public UpdateManagerClientServicePortTypeClient() {
        }
        public UpdateManagerClientServicePortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        public UpdateManagerClientServicePortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        public UpdateManagerClientServicePortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        public UpdateManagerClientServicePortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getVersionResponse UpdateManagerClientServicePortType.getVersion(getVersionRequest request) {
            return base.Channel.getVersion(request);
        }

        public string getVersion(string package) {
            getVersionRequest inValue = new getVersionRequest();
            inValue.package = package;
            getVersionResponse retVal = ((UpdateManagerClientServicePortType)(this)).getVersion(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getVersionResponse> UpdateManagerClientServicePortType.getVersionAsync(getVersionRequest request) {
            return base.Channel.getVersionAsync(request);
        }

        public System.Threading.Tasks.Task<getVersionResponse> getVersionAsync(string package) {
            getVersionRequest inValue = new getVersionRequest();
            inValue.package = package;
            return ((UpdateManagerClientServicePortType)(this)).getVersionAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getVersionDescriptionResponse UpdateManagerClientServicePortType.getVersionDescription(getVersionDescriptionRequest request) {
            return base.Channel.getVersionDescription(request);
        }

        public string getVersionDescription(string package, string version, string language) {
            getVersionDescriptionRequest inValue = new getVersionDescriptionRequest();
            inValue.package = package;
            inValue.version = version;
            inValue.language = language;
            getVersionDescriptionResponse retVal = ((UpdateManagerClientServicePortType)(this)).getVersionDescription(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getVersionDescriptionResponse> UpdateManagerClientServicePortType.getVersionDescriptionAsync(getVersionDescriptionRequest request) {
            return base.Channel.getVersionDescriptionAsync(request);
        }

        public System.Threading.Tasks.Task<getVersionDescriptionResponse> getVersionDescriptionAsync(string package, string version, string language) {
            getVersionDescriptionRequest inValue = new getVersionDescriptionRequest();
            inValue.package = package;
            inValue.version = version;
            inValue.language = language;
            return ((UpdateManagerClientServicePortType)(this)).getVersionDescriptionAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getFileUriResponse UpdateManagerClientServicePortType.getFileUri(getFileUriRequest request) {
            return base.Channel.getFileUri(request);
        }

        public string getFileUri(string package) {
            getFileUriRequest inValue = new getFileUriRequest();
            inValue.package = package;
            getFileUriResponse retVal = ((UpdateManagerClientServicePortType)(this)).getFileUri(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getFileUriResponse> UpdateManagerClientServicePortType.getFileUriAsync(getFileUriRequest request) {
            return base.Channel.getFileUriAsync(request);
        }

        public System.Threading.Tasks.Task<getFileUriResponse> getFileUriAsync(string package) {
            getFileUriRequest inValue = new getFileUriRequest();
            inValue.package = package;
            return ((UpdateManagerClientServicePortType)(this)).getFileUriAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getFirmwareReleaseDatesResponse UpdateManagerClientServicePortType.getFirmwareReleaseDates(getFirmwareReleaseDatesRequest request) {
            return base.Channel.getFirmwareReleaseDates(request);
        }

        public string getFirmwareReleaseDates(string package) {
            getFirmwareReleaseDatesRequest inValue = new getFirmwareReleaseDatesRequest();
            inValue.package = package;
            getFirmwareReleaseDatesResponse retVal = ((UpdateManagerClientServicePortType)(this)).getFirmwareReleaseDates(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getFirmwareReleaseDatesResponse> UpdateManagerClientServicePortType.getFirmwareReleaseDatesAsync(getFirmwareReleaseDatesRequest request) {
            return base.Channel.getFirmwareReleaseDatesAsync(request);
        }

        public System.Threading.Tasks.Task<getFirmwareReleaseDatesResponse> getFirmwareReleaseDatesAsync(string package) {
            getFirmwareReleaseDatesRequest inValue = new getFirmwareReleaseDatesRequest();
            inValue.package = package;
            return ((UpdateManagerClientServicePortType)(this)).getFirmwareReleaseDatesAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getFirmwareReleaseDescriptionResponse UpdateManagerClientServicePortType.getFirmwareReleaseDescription(getFirmwareReleaseDescriptionRequest request) {
            return base.Channel.getFirmwareReleaseDescription(request);
        }

        public string getFirmwareReleaseDescription(string package, string version, string language) {
            getFirmwareReleaseDescriptionRequest inValue = new getFirmwareReleaseDescriptionRequest();
            inValue.package = package;
            inValue.version = version;
            inValue.language = language;
            getFirmwareReleaseDescriptionResponse retVal = ((UpdateManagerClientServicePortType)(this)).getFirmwareReleaseDescription(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getFirmwareReleaseDescriptionResponse> UpdateManagerClientServicePortType.getFirmwareReleaseDescriptionAsync(getFirmwareReleaseDescriptionRequest request) {
            return base.Channel.getFirmwareReleaseDescriptionAsync(request);
        }

        public System.Threading.Tasks.Task<getFirmwareReleaseDescriptionResponse> getFirmwareReleaseDescriptionAsync(string package, string version, string language) {
            getFirmwareReleaseDescriptionRequest inValue = new getFirmwareReleaseDescriptionRequest();
            inValue.package = package;
            inValue.version = version;
            inValue.language = language;
            return ((UpdateManagerClientServicePortType)(this)).getFirmwareReleaseDescriptionAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getFirmwareReleaseFileUriResponse UpdateManagerClientServicePortType.getFirmwareReleaseFileUri(getFirmwareReleaseFileUriRequest request) {
            return base.Channel.getFirmwareReleaseFileUri(request);
        }

        public string getFirmwareReleaseFileUri(string package, string version) {
            getFirmwareReleaseFileUriRequest inValue = new getFirmwareReleaseFileUriRequest();
            inValue.package = package;
            inValue.version = version;
            getFirmwareReleaseFileUriResponse retVal = ((UpdateManagerClientServicePortType)(this)).getFirmwareReleaseFileUri(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getFirmwareReleaseFileUriResponse> UpdateManagerClientServicePortType.getFirmwareReleaseFileUriAsync(getFirmwareReleaseFileUriRequest request) {
            return base.Channel.getFirmwareReleaseFileUriAsync(request);
        }

        public System.Threading.Tasks.Task<getFirmwareReleaseFileUriResponse> getFirmwareReleaseFileUriAsync(string package, string version) {
            getFirmwareReleaseFileUriRequest inValue = new getFirmwareReleaseFileUriRequest();
            inValue.package = package;
            inValue.version = version;
            return ((UpdateManagerClientServicePortType)(this)).getFirmwareReleaseFileUriAsync(inValue);
        }
    }
}
