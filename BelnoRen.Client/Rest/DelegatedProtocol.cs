// Written for this project (the BelnoRen client SDK did not come with the parts): requests of the
// vault's REST node API made with a user's delegation token, over HTTP.
using System;
using System.IO;
using System.Net;
using BelnoRen.Core;
using BelnoRen.Net;
using BelnoRen.Net.Http;
using BelnoRen.Proto;
using Google.ProtocolBuffers;

namespace BelnoRen.Rest
{
    /// <summary>
    /// Sends one request per call: METHOD root + escaped path + "?" + options. The headers are
    /// Authorization (Basic email:token), Accept (protobuf), X-Lock-Token and X-Pusher-Socket when
    /// set. A request message goes as the body in binary protobuf, its type named by the
    /// Content-Type parameter "proto" (for instance "application/x-protobuf;
    /// proto=BelnoRen.Proto.QueryEntityById"). The reply is the body of the response; an error
    /// reply (any status) that carries a protobuf body is handed to the caller like any other.
    /// </summary>
    public class DelegatedProtocol
    {
        private readonly UserCfg _config;

        public DelegatedProtocol(UserCfg config)
        {
            if (config == null)
                throw new ArgumentNullException("config");
            _config = config;
        }

        public UserCfg Configuration { get { return _config; } }

        /// <summary>The REST API's root this protocol sends to.</summary>
        public Uri RootUri { get { return _config.RootUri; } }

        /// <summary>The request URL of <paramref name="path"/> with <paramref name="options"/>.</summary>
        public Uri GetRequestUri(AbsolutePath path, NodeOptions options)
        {
            string query = options == null ? String.Empty : options.ToQueryString();
            UriBuilder builder = new UriBuilder(RootUri);
            builder.Path = builder.Path.TrimEnd('/') + path.ToUriPath();
            builder.Query = query;
            return builder.Uri;
        }

        /// <summary>
        /// Sends <paramref name="method"/> to <paramref name="path"/>, with <paramref name="argument"/>
        /// as the body when given, and hands the response to <paramref name="onResponse"/>. A failure
        /// without a readable reply throws the WebException or IOException.
        /// </summary>
        public void DoVerb(HttpMethods method, AbsolutePath path, NodeOptions options, IMessage argument, Action<RestResponse> onResponse)
        {
            if (method == null)
                method = argument == null ? HttpMethods.GET : HttpMethods.POST;

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(GetRequestUri(path, options));
            request.Method = method.Name;
            request.Accept = MimeTypes.ApplicationProtobuf.ToString();
            request.Headers[HttpRequestHeader.Authorization] = _config.BasicAuthorization;
            request.Timeout = (int)_config.Timeout.TotalMilliseconds;
            request.ReadWriteTimeout = request.Timeout;
            request.KeepAlive = true;
            if (!String.IsNullOrEmpty(_config.LockToken))
                request.Headers["X-Lock-Token"] = _config.LockToken;
            if (!String.IsNullOrEmpty(_config.PusherSocket))
                request.Headers["X-Pusher-Socket"] = _config.PusherSocket;

            if (argument != null)
            {
                byte[] body = argument.ToByteArray();
                request.ContentType = MimeTypes.ApplicationProtobuf + "; proto=" + ProtoName(argument);
                request.ContentLength = body.Length;
                using (Stream output = request.GetRequestStream())
                    output.Write(body, 0, body.Length);
            }
            else if (method != HttpMethods.GET)
                request.ContentLength = 0;

            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException e)
            {
                response = e.Response as HttpWebResponse;
                if (response == null || !new MediaType(response.ContentType).Type.IsProtobuf)
                {
                    if (response != null)
                        response.Close();
                    throw;
                }
            }

            using (response)
            using (Stream stream = response.GetResponseStream())
                onResponse(new RestResponse(response.StatusCode, new MediaType(response.ContentType), response.ContentLength, stream) { CorrectiveLink = response.Headers["X-Corrective-Link"] });
        }

        /// <summary>
        /// The node reply of <paramref name="method"/> on <paramref name="path"/>; an error reply is
        /// thrown as the SVException of its code.
        /// </summary>
        public NodeResponse Send(HttpMethods method, AbsolutePath path, NodeOptions options, IMessage argument)
        {
            return Send(method, path, options, argument, NodeResponse.CreateBuilder()).Build();
        }

        /// <summary>
        /// Reads the reply of a request into <paramref name="builder"/> and checks its error field;
        /// the corrective link an error reply names goes with its SVException.
        /// </summary>
        public TBuilder Send<TBuilder>(HttpMethods method, AbsolutePath path, NodeOptions options, IMessage argument, TBuilder builder)
            where TBuilder : IBuilder
        {
            string link = null;
            DoVerb(method, path, options, argument, response =>
            {
                link = response.CorrectiveLink;
                if (!response.Descriptor.Type.Type.IsProtobuf && !response.Descriptor.Type.Type.IsJson)
                    throw SVException.CreateFromHResult(unchecked((int)0xE1000009), "Unexpected content type: " + response.Descriptor.Type);
                new ProtoSerializerNet { MimeTypes = response.Descriptor.Type.Type }.Merge(builder, response.Stream);
            });
            try
            {
                ThrowIfError(builder.WeakBuildPartial());
            }
            catch (SVException e) when (link != null)
            {
                e.Data["CorrectiveLink"] = link;
                throw;
            }
            return builder;
        }

        /// <summary>The node at <paramref name="path"/>.</summary>
        public NodeResponse Navigate(AbsolutePath path, NodeOptions options)
        {
            return Send(HttpMethods.GET, path, options, null);
        }

        /// <summary>The nodes under <paramref name="path"/> that match <paramref name="query"/>, as the children of the reply.</summary>
        public NodeResponse Navigate(AbsolutePath path, IMessage query, NodeOptions options)
        {
            return Send(HttpMethods.POST, path, options, query);
        }

        /// <summary>The nodes under <paramref name="path"/> that match <paramref name="query"/>, with <paramref name="children"/> levels of children.</summary>
        public NodeResponse Navigate(AbsolutePath path, IMessage query, int children)
        {
            return Navigate(path, query, new NodeOptions { Children = children, IncludeExtendedProperties = true, IncludeVersionProperties = true });
        }

        /// <summary>Creates (or with Upsert, updates) the entity of <paramref name="request"/> under <paramref name="path"/>.</summary>
        public NodeResponse CreateEntity(AbsolutePath path, CreateEntityRequest request)
        {
            return Send(HttpMethods.PUT, path, new NodeOptions { IncludeExtendedProperties = true, IncludeVersionProperties = true }, request);
        }

        /// <summary>The type name sent for a request message ("BelnoRen.Proto.ChangeNodeRequest").</summary>
        public static string ProtoName(IMessageLite message)
        {
            return message.GetType().FullName.Replace("+Types+", ".").Replace('+', '.');
        }

        /// <summary>Throws the error that a reply message carries in its "Error" field, if it failed.</summary>
        public static void ThrowIfError(IMessageLite reply)
        {
            if (reply == null)
                return;
            System.Reflection.PropertyInfo has = reply.GetType().GetProperty("HasError");
            System.Reflection.PropertyInfo error = reply.GetType().GetProperty("Error");
            if (has == null || error == null || !(bool)has.GetValue(reply, null))
                return;
            Error e = error.GetValue(reply, null) as Error;
            if (e != null && !e.Success)
            {
                throw SVException.CreateFromHResult(e.Code, e.Message);
            }
        }
    }

    /// <summary>A response of the REST API: its status, content type and body.</summary>
    public sealed class RestResponse
    {
        public RestResponse(HttpStatusCode status, MediaType type, long length, Stream stream)
        {
            Status = status;
            Descriptor = new RestContentDescriptor(type, length);
            Stream = stream;
        }

        public HttpStatusCode Status { get; private set; }

        /// <summary>The content type and length of the body.</summary>
        public RestContentDescriptor Descriptor { get; private set; }

        /// <summary>The body; read it within the callback.</summary>
        public Stream Stream { get; private set; }

        /// <summary>The corrective link an error reply names (header X-Corrective-Link), or null.</summary>
        public string CorrectiveLink { get; set; }
    }

    public sealed class RestContentDescriptor
    {
        public RestContentDescriptor(MediaType type, long length)
        {
            Type = type;
            Length = length;
        }

        public MediaType Type { get; private set; }
        public long Length { get; private set; }
    }
}
