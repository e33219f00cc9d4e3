// Stand-in for the Unity engine's WWW and WWWForm: the form is posted for real as multipart/form-data
// through System.Net.Http, in the background; a coroutine that yields the WWW resumes once it ends.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<(string name, string text, byte[] data)> fields = new List<(string, string, byte[])>();

        public void AddField(string fieldName, string value) => fields.Add((fieldName, value ?? "", null));
        public void AddBinaryData(string fieldName, byte[] contents) => fields.Add((fieldName, null, contents ?? new byte[0]));

        internal MultipartFormDataContent Build()
        {
            var content = new MultipartFormDataContent();
            foreach ((string name, string text, byte[] data) in fields)
            {
                if (data == null) { content.Add(new StringContent(text), name); continue; }
                var bytes = new ByteArrayContent(data);
                bytes.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                content.Add(bytes, name, name + ".dat");
            }
            return content;
        }
    }

    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        volatile bool done;
        string failure, body;

        // POSTs the form (GET without one); error is null on a 2xx answer, else the status or the
        // failure's message.
        public WWW(string url, WWWForm form)
        {
            Task.Run(async () =>
            {
                try
                {
                    using (HttpResponseMessage response = form == null
                        ? await client.GetAsync(url)
                        : await client.PostAsync(url, form.Build()))
                    {
                        body = await response.Content.ReadAsStringAsync();
                        if (!response.IsSuccessStatusCode)
                            failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
                catch (Exception ex)
                {
                    failure = ex.Message;
                }
                finally
                {
                    done = true;
                }
            });
        }

        public string error => done ? failure : null;
        internal bool isDone => done;
        internal string text => done ? body ?? "" : "";
    }
}
