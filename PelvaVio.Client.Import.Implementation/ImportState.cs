/*
 * Keeps the saved state of one import job: its options, a status record for each client, and an
 * in-memory map of client details, all tied to one file on disk. Loading accepts either a JSON
 * message or a length-delimited protobuf message, picked by the file's first byte. Every save goes
 * through Update, which always writes formatted JSON and stamps a modification time. Client
 * records are found through a lazily built identity-to-index map, which is dropped whenever the
 * client list can change. Upload requests are written as encrypted files, and their random AES key
 * material is protected with an embedded RSA public key.
 */
#region Reframe Header

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Serialization;

using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.DataModel.Objects;
using PelvaVio.Client.Import.Interfaces;
using PelvaVio.Core.Log;

using BelnoRen.Proto;

#endregion Reframe Header

namespace PelvaVio.Client.Import.Implementation {

    /// <summary>Import state persistance<para />Here is where state information is saved and loaded</summary>
    public class ImportState {

        #region Constructors

        /// <summary>
        /// The file is read right away, and a missing or unreadable file leaves a fresh state. The
        /// details map compares keys ordinally, so identity strings that differ only in case are
        /// separate entries.
        /// </summary>
        public ImportState(string persistenceFile) {
            _persistenceFile = persistenceFile;

            ReadState(_persistenceFile, out _state);
            _clients = new Dictionary<string, ClientInfo>(StringComparer.Ordinal);
        }

        /// <summary>
        /// Returns true only when an existing file was parsed. If the file is missing, or anything
        /// throws while reading or parsing, state gets a fresh InitState value and the result is
        /// false. For example, a file starting with '{' goes to the JSON reader, and any other
        /// first byte, including -1 for an empty file, is parsed as delimited protobuf.
        /// </summary>
        public static bool ReadState(string persistenceFile, out ImportStateInfo state) {
            try {
                if (File.Exists(persistenceFile)) {
                    using (var peek = new FileStream(persistenceFile, FileMode.Open, FileAccess.Read, FileShare.None)) {
                        // for back-compat pick the right format by looking at the first byte
                        int b = peek.ReadByte();
                        // Rewinds so that the parser also sees the byte that was peeked.
                        peek.Position = 0;
                        if ('{' == b) {
                            var builder = new ImportStateInfo.Builder();

                            JsonFormatReader.CreateInstance(peek).Merge<ImportStateInfo.Builder>(builder);
                            state = builder.Build();
                        }
                        else {
                            state = ImportStateInfo.ParseDelimitedFrom(peek);
                        }

                        // States saved without a job id get a fixed id from Guid.Empty rather than
                        // a random one, so reading the same file twice gives the same ImportJobId.
                        if (!state.HasImportJobId) {
                            var reb = state.ToBuilder();
                            Guid gid = Guid.Empty;
                            state = reb.SetImportJobId(gid.ToString("D")).Build();
                        }

                        return true;
                    }
                }
            } catch {
            }

            state = InitState();
            return false;
        }

        /// <summary>
        /// Gives a new random job id and the current creation time, but no Options, so
        /// HasDefinition stays false until options are saved. Nothing reaches disk until Update
        /// runs.
        /// </summary>
        private static ImportStateInfo InitState() {
            return ImportStateInfo.DefaultInstance.ToBuilder()
                .SetImportJobId(Guid.NewGuid().ToString("D"))
                .SetCreatedOnUtc(DateTime.UtcNow.ToBinary()).BuildPartial();
        }

        #endregion Constructors

        #region Fields

        private readonly string _persistenceFile;
        /// <summary>
        /// Client details keyed by identity string. They are filled by AddClientInfo, MergeClients
        /// and MergeWith, and they are never written to the file.
        /// </summary>
        private readonly Dictionary<string, ClientInfo> _clients;
        private ImportStateInfo _state;
        /// <summary>
        /// Maps each client Id to its position in _state.ClientList, and null means it is rebuilt
        /// on next use. It must be cleared every time _state's client list may have changed, or
        /// indexes would point at the wrong records.
        /// </summary>
        private Dictionary<Identity, int> _clientLookupByIx;

        #endregion Fields

        #region Properties

        /// <summary>
        /// ImportStateList relies on this to skip files whose options were never saved.
        /// </summary>
        public bool HasDefinition { get { return _state.HasOptions; } }

        public String ImportJobId { get { return _state.ImportJobId; } }

        public ImportDefinition ImportDefinition {
            get { return new ImportDefinition(_state.Options); }
            // The new definition is merged with the stored options, then saved to disk in one
            // step.
            set { Update(b => b.SetOptions(value.Merge(_state.Options))); }
        }

        public bool IsOfflineImport {
            get { return ImportDefinition.IsOfflineImport; }
        }

        /// <summary>
        /// CreatedOnUtc holds a DateTime.ToBinary value, so FromBinary restores both the ticks and
        /// the kind.
        /// </summary>
        public DateTime DateCreated { get { return DateTime.FromBinary(_state.CreatedOnUtc); } }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Under a lock on this instance, it copies the state, makes sure Options exist, stamps
        /// LastModifiedOnUtc before the action runs (so the action could override it), applies the
        /// action and builds. The JSON is fully written in memory before the file is opened with
        /// FileMode.Create, so a failure while serializing leaves the file untouched. _state is
        /// replaced only after the write succeeds.
        /// </summary>
        private void Update(Action<ImportStateInfo.Builder> bAction) {
            lock(this) {
                var builder = _state.ToBuilder();
                if (!builder.HasOptions) {
                    builder.SetOptions(ImportDmsOptions.DefaultInstance);
                }
                builder.LastModifiedOnUtc = DateTime.UtcNow.ToBinary();
                bAction(builder);

                var state = builder.Build();
                using(var mem=new MemoryStream(8192)) {
                    JsonFormatWriter.CreateInstance(mem).Formatted().WriteMessage(state);
                    using(var fs=new FileStream(_persistenceFile, FileMode.Create, FileAccess.Write, FileShare.Read)) {
                        // GetBuffer returns the whole backing array, which can be longer than the
                        // data, so Length limits the write to the bytes actually produced.
                        fs.Write(mem.GetBuffer(), 0, (int) mem.Length);
                    }
                }
                _state = state;
                _clientLookupByIx = null;
            }
        }

        /// <summary>
        /// Deletes the file and starts a fresh state with a new job id. A later Update creates the
        /// file again.
        /// </summary>
        public void AbandonImport() {
            File.Delete(_persistenceFile);
            _state = InitState();
            _clientLookupByIx = null;
        }

        /// <summary>
        /// Only the exact string "True" counts, so "true" or a missing value means not private.
        /// </summary>
        public bool IsPrivate(ClientInfo client) {
            return client.GetProperty(new NamedKey("accounting.belnoren.com", "private")) == "True";
        }

        public bool IsInvalid(ClientInfo client) {
            return client.GetProperty(new NamedKey("accounting.belnoren.com", "invalid")) == "True";
        }

        /// <summary>
        /// Only the private flag filters a client, and only when password-protected clients are
        /// excluded. The invalid flag plays no part here.
        /// </summary>
        public bool IsClientFiltered(ClientInfo client) {
            if (!_state.Options.IncludePasswordProtected) {
                if (IsPrivate(client)) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// For example, with selected = {A}: a FAILED record for A becomes SELECTED with its
        /// failure text cleared, a SELECTED record for B falls back to UNKNOWN, and a SUCCESS
        /// record for C is returned unchanged.
        /// </summary>
        private ClientImportState PrepState(ClientImportState c, HashSet<string> selected) {
            if (selected.Contains(c.Id.Value)) return c.ToBuilder().SetImportStatus(ImportStatus.STATUS_SELECTED).ClearFailureMessage().ClearFullException().Build();
            if (c.ImportStatus == ImportStatus.STATUS_SELECTED) return c.ToBuilder().SetImportStatus(ImportStatus.STATUS_UNKNOWN).Build();
            return c;
        }

        /// <summary>
        /// Resets statuses to match the selection and stores the merged options in a single save.
        /// Inside the lambda, _state.Options still holds the options from before this update,
        /// because _state is only replaced after the action runs.
        /// </summary>
        public void PrepareCleanRun(ImportDefinition options) {
            var selected = new HashSet<string>(options.SelectedClients, StringComparer.Ordinal);
            Update(builder => {
                var clients = builder.ClientList.Select(c => PrepState(c, selected)).ToArray();
                builder.ClearClient().AddRangeClient(clients);
                builder.SetOptions(options.Merge(_state.Options));
            });
        }

        /// <summary>
        /// Finds the client's record or creates a new one. A completed success clears the failure
        /// details. A completed failure that was not canceled records the message and exception
        /// text. A canceled run keeps its earlier status but still gets a new LastRunOnUtc.
        /// Completed results are saved through Update, while progress updates only change the
        /// in-memory state.
        /// </summary>
        public void UpdateClientStatus(ClientUploadStatus status) {
            Identity cid = status.Client.Identity.ToIdentity();
            ClientImportState.Builder builder;
            int index = GetClientIndex(cid, out builder);
            if (status.IsComplete) {
                if (status.IsSuccess) {
                    builder.SetImportStatus(ImportStatus.STATUS_SUCCESS).ClearFailureMessage().ClearFullException();
                }
                else if (!status.IsCanceled) {
                    builder.SetImportStatus(ImportStatus.STATUS_FAILED).SetFailureMessage(status.Message).SetFullException(status.FullExceptionText);
                }
                builder.SetLastRunOnUtc(DateTime.UtcNow.ToBinary());
                Update(b => {
                    // A negative index means the client had no record, so the record is appended
                    // to the end of the list.
                    if (index < 0) {
                        b.AddClient(builder);
                    }
                    else {
                        b.SetClient(index, builder.Build());
                    }
                });
            }
            else{
                // The cache is dropped because appending a record changes the list. The state is
                // built with BuildPartial and is not written until the next Update.
                _clientLookupByIx = null;
                _state = index < 0 ? _state.ToBuilder().AddClient(builder.Build()).BuildPartial() : _state.ToBuilder().SetClient(index, builder.Build()).BuildPartial();
            }
        }

        /// <summary>
        /// When there is no record, it returns false with UNKNOWN, DateTime.MinValue and an empty
        /// message.
        /// </summary>
        public bool GetClientStatus(ClientInfo client, out ImportStatus status, out DateTime when, out string message) {
            Identity cid = client.Identity.ToIdentity();
            status = ImportStatus.STATUS_UNKNOWN;
            when = DateTime.MinValue;
            message = String.Empty;
            ClientImportState.Builder builder;
            if (GetClientIndex(cid, out builder) >= 0) {
                status = builder.ImportStatus;
                message = builder.FailureMessage;
                when = DateTime.FromBinary(builder.LastRunOnUtc);
                return true;
            }
            return false;
        }

        private Dictionary<Identity, int> ClientLookupByIx {
            get {
                if (_clientLookupByIx == null) {
                    // Two records with equal Ids would make ToDictionary throw an
                    // ArgumentException.
                    _clientLookupByIx = _state.ClientList.Select((c, ix) => new KeyValuePair<int, Identity>(ix, c.Id)).ToDictionary(kv => kv.Value, kv => kv.Key);
                }
                return _clientLookupByIx;
            }
        }

        /// <summary>
        /// Returns the record's index and a builder copied from it. Otherwise it returns -1 and a
        /// new UNKNOWN builder stamped now. The Id check guards against a cached index that no
        /// longer matches the list. Changes to the builder reach the state only when the caller
        /// stores it back.
        /// </summary>
        private int GetClientIndex(Identity id, out ClientImportState.Builder builder) {
            int ix;
            if (ClientLookupByIx.TryGetValue(id, out ix)) {
                var cis = _state.ClientList[ix];
                if (cis.Id.Equals(id)) {
                    builder = cis.ToBuilder();
                    return ix;
                }
            }
            builder = new ClientImportState.Builder() {
                Id = id,
                CreatedOnUtc = DateTime.UtcNow.ToBinary(),
                ImportStatus = ImportStatus.STATUS_UNKNOWN
            };
            return -1;
        }

        /// <summary>
        /// Lazily yields details for records that have the given status, are listed in
        /// IncludeClientsSelectedList, and were registered in _clients. The order follows the saved
        /// list. For example, a FAILED record whose details were never added is skipped, so
        /// FailedCount does not count it.
        /// </summary>
        public IEnumerable<ClientInfo> ClientsByStatus(ImportStatus status) {
            var selected = new HashSet<string>(_state.Options.IncludeClientsSelectedList, StringComparer.Ordinal);
            foreach (var c in _state.ClientList) {
                if ((c.ImportStatus == status) && selected.Contains(c.Id.Value)) {
                    if (_clients.TryGetValue(c.Id.Value, out ClientInfo client)) {
                        yield return client;
                    }
                }
            }
        }

        public int FailedCount() {
            return ClientsByStatus(ImportStatus.STATUS_FAILED).Count();
        }

        public int SuccessCount() {
            return ClientsByStatus(ImportStatus.STATUS_SUCCESS).Count();
        }

        public void AddClientInfo(ClientInfo client) {
            // If the same identity value is added twice, the last ClientInfo added replaces the
            // earlier one.
            _clients[client.Identity.Value] = client;
        }

        /// <summary>
        /// Lazy, so AddClientInfo only runs when the result is enumerated, here inside Update's
        /// AddRangeClient. Selected clients come first, in selection order, each keeping its
        /// existing record or getting a new UNKNOWN one. Records that were not selected follow
        /// after them. Each match is removed from the dictionary, so a client listed twice in sel
        /// gets a new record the second time.
        /// </summary>
        private IEnumerable<ClientImportState> MergeClients(IEnumerable<ClientImportState> clients, IEnumerable<ClientInfo> sel) {
            var state = clients.ToDictionary(c => c.Id);
            foreach (var c in sel) {
                AddClientInfo(c);
                Identity id = c.Identity.ToIdentity();
                ClientImportState existing;
                if (state.TryGetValue(id, out existing)) {
                    state.Remove(id);
                    yield return existing;
                }
                else {
                    yield return new ClientImportState.Builder()
                        .SetId(c.Identity.ToIdentity())
                        .SetCreatedOnUtc(DateTime.UtcNow.ToBinary())
                        .SetImportStatus(ImportStatus.STATUS_UNKNOWN)
                        .Build();
                }
            }
            foreach (var ci in state.Values) { yield return ci; }
        }

        public IEnumerable<ClientInfo> SelectedClients {
            get { return ClientsByStatus(ImportStatus.STATUS_SELECTED); }
            set {
                // Taking an array first means the incoming sequence is enumerated only once.
                var sel = value.ToArray();
                Update(b => {
                    var cins = b.ClientList.ToArray();
                    b.ClearClient().AddRangeClient(MergeClients(cins, sel));

                });
                var opts = ImportDefinition;
                // opts wraps a copy of the current options, so this change takes effect only when
                // PrepareCleanRun saves it. That is the second file write this setter makes.
                opts.SelectedClients = sel.Select(x => x.Identity.Value).ToArray();

                PrepareCleanRun(opts);
            }
        }

        /// <summary>
        /// Copies old's client details (old's entries win for the same key), then takes old's
        /// options and client list while keeping this job id and timestamps. The result lives only
        /// in memory until the next Update.
        /// </summary>
        public ImportState MergeWith(ImportState old) {
            if (ReferenceEquals(this, old)) return this; // nothing to do
            foreach (var kv in old._clients) {
                this._clients[kv.Key] = kv.Value;
            }

            this._state = this._state.ToBuilder().SetOptions(old._state.Options).ClearClient().AddRangeClient(old._state.ClientList).Build();
            this._clientLookupByIx = null;

            return this;
        }

        #endregion Methods

        #region Crypto

        private RSACryptoServiceProvider _pubKey;
        /// <summary>
        /// Built once per instance and cached. Only the public parameters are imported, so this key
        /// can encrypt but not decrypt.
        /// </summary>
        private RSACryptoServiceProvider GetPublicKey() {
            if (_pubKey == null) {
                _pubKey = new RSACryptoServiceProvider();
                _pubKey.ImportParameters(new RSAParameters {
                    Exponent=Convert.FromBase64String("AQAB"),
                    Modulus= Convert.FromBase64String("uPecikQI5/iyMCfaAuoLWmBUno/JAmGj4tvkqpWNkduDciNdh5oLiOnR0a55gii++Yukmml3tujxUF4OBPtoQ9BDkhXjmP8zmUeREw/A7xIdlCLIdm5tdgjgHXcdGoiWM37WdIvEUPIdxcoz7A2LEBOa+v4AdsbQy4NLizz1l9odygn2CvZwsQQ7k8eUJu1PjuxIR10ynwOMVUPNkYlke7pMVRDV3QMGiGZbvK6fZEsf+d+u0zy7dHPxS1n4dCMfW3dIyneD3pXhodLRlCFXkIMMBKNlWbtxFAUcgsQ4ZDrNGx02t71KftRMlmpWz1TZX80aAh4RUgRpFJvZt9sJYw==")
                });
            }
            return _pubKey;
        }

        /// <summary>
        /// Makes a 16-byte salt and a 32-byte key. The 48-byte buffer of salt followed by key is
        /// encrypted with RSA using OAEP padding (the true argument), and then that plaintext
        /// buffer is zeroed.
        /// </summary>
        private void CreateKeyData(out byte[] key, out byte[] salt, out byte[] protectedKey) {
            using (var rng = new RNGCryptoServiceProvider()) {
                rng.GetBytes(salt=new byte[16]);
                rng.GetBytes(key=new byte[32]);
            }

            var protData = new byte[16 + 32];
            Buffer.BlockCopy(salt, 0, protData, 0, 16);
            Buffer.BlockCopy(key, 0, protData, 16, 32);

            protectedKey = GetPublicKey().Encrypt(protData, true);
            Array.Clear(protData, 0, protData.Length);
        }

        /// <summary>
        /// SHA-256 is fed the random key first and then the password bytes. PBKDF2 with the salt
        /// and 2000 iterations turns that hash into the 32-byte AES-256 key. The salt also serves
        /// as the 16-byte IV, matching the 128-bit block size. Anyone who recovers salt and key
        /// from the RSA block and knows the password can rebuild the same AES key. The caller must
        /// dispose the returned object.
        /// </summary>
        private AesManaged CreateAES(string protectedPassword, out byte[] protectedKey) {
            byte[] key, salt;
            CreateKeyData(out key, out salt, out protectedKey);
            byte[] protectedSha256;
            using (var sha = new SHA256Managed()) {
                sha.TransformBlock(key, 0, key.Length, key, 0);
                Array.Clear(key, 0, key.Length);
                // The key variable is reused to hold the password bytes, so they can be cleared
                // after hashing.
                key = CryptoUtil.DecryptBytes(protectedPassword);

                // we hash it one more time...
                sha.TransformFinalBlock(key, 0, key.Length);
                Array.Clear(key, 0, key.Length);

                protectedSha256 = sha.Hash;
            }

            byte[] trueKey;
            using (var derive = new Rfc2898DeriveBytes(protectedSha256, salt, 2000)) {
                trueKey = derive.GetBytes(32);
            }
            Array.Clear(protectedSha256, 0, protectedSha256.Length);
            var aes = new AesManaged{ KeySize = 256, BlockSize=128, FeedbackSize=128, Mode=CipherMode.CBC, Padding=PaddingMode.PKCS7, Key= trueKey, IV=salt };
            Array.Clear(trueKey, 0, trueKey.Length);
            return aes;
        }

        /// <summary>
        /// Store an upload request
        /// </summary>
        public void StoreUpdloadFileRequest(ClientInfo client, FilePickupInfo finfo) {
            string fid = UserInfo.Get().Id;
            string clientId = client.ClientId;
            // For example, an identity value "x;y;123" gives clientId "123".
            if (String.IsNullOrEmpty(clientId)) { clientId = client.Identity.Value.Split(';').Last(); }
            
            byte[] protectedKey;
            // The output goes to TargetFolder/clientId.svce and replaces any earlier file for that
            // client. It holds a plain delimited BytesPrefix with the RSA-protected key, then an
            // AES-CBC stream that contains a delimited UpsertClientRequest followed by the raw
            // file bytes.
            using (var rqFile= new FileStream(finfo.PDFFile, FileMode.Open, FileAccess.Read, FileShare.Read))
            using(var outFile=new FileStream(Path.Combine(_state.Options.TargetFolder, clientId)+".svce", FileMode.Create, FileAccess.Write, FileShare.None))
            using(var aesEnc=CreateAES(_state.Options.EncryptionPassword, out protectedKey)) {
                var builder = new UpsertClientRequest.Builder();
                builder.SetUserId(fid);
                builder.SetProperties(finfo.GetDocProperties().Build());
                builder.SetBytesLength(rqFile.Length);

                if (finfo.Firm!=null) {
                    ExUpsertClientRequest.SetFirm(builder, finfo.Firm);
                }
                if (finfo.Client != null) {
                    ExUpsertClientRequest.SetClient(builder, finfo.Client);
                }
                if (finfo.Engagement != null) {
                    ExUpsertClientRequest.SetEngagement(builder, finfo.Engagement);
                }

                // Uses UploadFileName, or the PDF path when no upload name is set.
                if (!String.IsNullOrEmpty(finfo.UploadFileName ?? finfo.PDFFile)) {
                    builder.SetFileName(finfo.UploadFileName ?? finfo.PDFFile);
                }
                if (!String.IsNullOrEmpty(finfo.UploadDescription)) {
                    builder.SetDescription(finfo.UploadDescription);
                }

                using (var sha = new SHA256Managed()) {
                    // Hashing reads the stream to its end, so the position must go back to zero
                    // before the copy below.
                    builder.SetFileHash(Convert.ToBase64String(sha.ComputeHash(rqFile)));
                }
                rqFile.Position = 0;

                // The prefix stays unencrypted, so the receiver can recover the key before it
                // decrypts the rest.
                new BytesPrefix.Builder().AddValue(ByteString.CopyFrom(protectedKey)).Build().WriteDelimitedTo(outFile);
                using (var encryptor = aesEnc.CreateEncryptor())
                using (var encStream=new CryptoStream(outFile, encryptor, CryptoStreamMode.Write)) {
                    // Disposing the CryptoStream flushes the final padded block.
                    builder.Build().WriteDelimitedTo(encStream);
                    rqFile.CopyTo(encStream, 65536);
                }
            }
        }


        #endregion Crypto
    }
}
