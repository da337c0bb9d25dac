// Stand-in for AzureFileStorageLib, which can't be had here: instead of a blob container, FileUploader hands the file
// to the Wastedge server stand-in through the Api it is given (action "actions/upload_file", linkTo = the destination's
// name), so the file lands in the server's photo folder and shows in the ticket's images like any other photo.
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using WastedgeApi;

namespace AzureFileStorageLib
{
    public enum LinkToDestination
    {
        Booking
    }

    public class UploadResult
    {
        internal UploadResult(string error, bool isCriticalError, string linkIdFromServer)
        {
            Error = error;
            IsCriticalError = isCriticalError;
            LinkIdFromServer = linkIdFromServer;
        }

        public string Error { get; }
        public bool IsCriticalError { get; }
        public string LinkIdFromServer { get; }
    }

    public class FileUploader
    {
        private readonly Api _api;
        private readonly LinkToDestination _linkTo;
        private readonly string _linkId;
        private readonly string _filePath;

        public FileUploader(Api api, LinkToDestination linkTo, string linkId, string filePath)
        {
            _api = api;
            _linkTo = linkTo;
            _linkId = linkId;
            _filePath = filePath;
        }

        public DateTime CreateDateTime { get; set; }
        public string MimeType { get; set; }
        public string Description { get; set; }
        public UploadResult Result { get; private set; }

        // A missing or empty file and a refusal by the server are critical (retrying can't help);
        // a failure to reach the server is not.
        public Task UploadAsync()
        {
            return Task.Run(() =>
            {
                byte[] content;
                try
                {
                    content = File.ReadAllBytes(_filePath);
                }
                catch (IOException ex)
                {
                    Result = new UploadResult(ex.Message, true, null);
                    return;
                }

                if (content.Length == 0)
                {
                    Result = new UploadResult(string.Format("File \"{0}\" is empty", _filePath), true, null);
                    return;
                }

                JObject request = new JObject();
                request["linkID"] = _linkId;
                request["linkTo"] = _linkTo.ToString();
                request["createDatetime"] = CreateDateTime.ToString("o");
                request["mimeType"] = MimeType;
                request["fileName"] = Path.GetFileName(_filePath);
                request["description"] = Description;
                request["content"] = Convert.ToBase64String(content);

                try
                {
                    JObject reply = JObject.Parse(_api.ExecuteRaw("actions/upload_file", string.Empty, "POST", request.ToString()));
                    string error = (string)reply["error"];
                    Result = string.IsNullOrEmpty(error) ? new UploadResult(null, false, (string)reply["linkID"]) : new UploadResult(error, true, null);
                }
                catch (WebException ex)
                {
                    Result = new UploadResult(ex.Message, false, null);
                }
                catch (ApiException ex)
                {
                    Result = new UploadResult(ex.Message, false, null);
                }
            });
        }
    }
}
