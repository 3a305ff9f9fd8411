namespace MaliMuhurHelper.EdefterYukleWs {
    using System.Diagnostics;
    using System.ServiceModel;
    
    [DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class LoadEDefterWSClient : ClientBase<LoadEDefterWS>, LoadEDefterWS {
        public LoadEDefterWSClient() {
        }
        
        public LoadEDefterWSClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public LoadEDefterWSClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LoadEDefterWSClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LoadEDefterWSClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MaliMuhurHelper.EdefterYukleWs.LoadEDefterFileResponse MaliMuhurHelper.EdefterYukleWs.LoadEDefterWS.LoadEDefterFile(MaliMuhurHelper.EdefterYukleWs.LoadEDefterFileRequest request) {
            return base.Channel.LoadEDefterFile(request);
        }
        
        public MaliMuhurHelper.EdefterYukleWs.EntResponse LoadEDefterFile(string vknTckn, int yil, int donem, string fileName, byte[] fileContent) {
            MaliMuhurHelper.EdefterYukleWs.LoadEDefterFileRequest inValue = new MaliMuhurHelper.EdefterYukleWs.LoadEDefterFileRequest();
            inValue.vknTckn = vknTckn;
            inValue.yil = yil;
            inValue.donem = donem;
            inValue.fileName = fileName;
            inValue.fileContent = fileContent;
            MaliMuhurHelper.EdefterYukleWs.LoadEDefterFileResponse retVal = ((MaliMuhurHelper.EdefterYukleWs.LoadEDefterWS)(this)).LoadEDefterFile(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MaliMuhurHelper.EdefterYukleWs.getTotalSizeResponse MaliMuhurHelper.EdefterYukleWs.LoadEDefterWS.getTotalSize(MaliMuhurHelper.EdefterYukleWs.getTotalSizeRequest request) {
            return base.Channel.getTotalSize(request);
        }
        
        public long getTotalSize(byte[] arg0) {
            MaliMuhurHelper.EdefterYukleWs.getTotalSizeRequest inValue = new MaliMuhurHelper.EdefterYukleWs.getTotalSizeRequest();
            inValue.arg0 = arg0;
            MaliMuhurHelper.EdefterYukleWs.getTotalSizeResponse retVal = ((MaliMuhurHelper.EdefterYukleWs.LoadEDefterWS)(this)).getTotalSize(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MaliMuhurHelper.EdefterYukleWs.QueryEDefterResponse MaliMuhurHelper.EdefterYukleWs.LoadEDefterWS.QueryEDefter(MaliMuhurHelper.EdefterYukleWs.QueryEDefterRequest request) {
            return base.Channel.QueryEDefter(request);
        }
        
        public MaliMuhurHelper.EdefterYukleWs.EDefterResponse[] QueryEDefter(int yil, int donem) {
            MaliMuhurHelper.EdefterYukleWs.QueryEDefterRequest inValue = new MaliMuhurHelper.EdefterYukleWs.QueryEDefterRequest();
            inValue.yil = yil;
            inValue.donem = donem;
            MaliMuhurHelper.EdefterYukleWs.QueryEDefterResponse retVal = ((MaliMuhurHelper.EdefterYukleWs.LoadEDefterWS)(this)).QueryEDefter(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MaliMuhurHelper.EdefterYukleWs.GetFileLengthResponse MaliMuhurHelper.EdefterYukleWs.LoadEDefterWS.GetFileLength(MaliMuhurHelper.EdefterYukleWs.GetFileLengthRequest request) {
            return base.Channel.GetFileLength(request);
        }
        
        public long GetFileLength(string arg0) {
            MaliMuhurHelper.EdefterYukleWs.GetFileLengthRequest inValue = new MaliMuhurHelper.EdefterYukleWs.GetFileLengthRequest();
            inValue.arg0 = arg0;
            MaliMuhurHelper.EdefterYukleWs.GetFileLengthResponse retVal = ((MaliMuhurHelper.EdefterYukleWs.LoadEDefterWS)(this)).GetFileLength(inValue);
            return retVal.@return;
        }
    }
}
