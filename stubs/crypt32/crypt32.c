/*
 * Stand-in for Windows CryptoAPI (crypt32.dll), over OpenSSL: only the functions that
 * NORROTO.Crypto (012: Cryptography, CertHelper) calls on the program's paths.
 * The current user's system store is the one Mono's X509Store keeps:
 *   certificates  <ApplicationData>/.mono/certs/<Store>/ (DER files *.cer)
 *   private keys  <ApplicationData>/.mono/keypairs/[type][<container>][keynumber].xml,
 * where <ApplicationData> is $XDG_CONFIG_HOME or $HOME/.config, and <container> is the GUID
 * Mono makes from the MD5 of the container name (see container_name).
 * Errors are left in errno, which Mono's Marshal.GetLastWin32Error reads after a
 * SetLastError=true call.
 */
#include <ctype.h>
#include <dirent.h>
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <openssl/bio.h>
#include <openssl/cms.h>
#include <openssl/core_names.h>
#include <openssl/evp.h>
#include <openssl/objects.h>
#include <openssl/param_build.h>
#include <openssl/x509.h>

typedef int BOOL;
typedef uint32_t DWORD;
typedef unsigned char BYTE;

#define ERROR_MORE_DATA 234
#define E_INVALIDARG ((int)0x80070057)
#define NTE_BAD_ALGID ((int)0x80090008)
#define NTE_BAD_KEYSET ((int)0x80090016)
#define CRYPT_E_UNEXPECTED_MSG_TYPE ((int)0x8009200A)
#define CRYPT_E_NO_DECRYPT_CERT ((int)0x8009200C)
#define CRYPT_E_NOT_FOUND ((int)0x80092004)
#define CRYPT_E_ASN1_BADTAG ((int)0x8009310B)
#define NTE_BAD_DATA ((int)0x80090005)

#define CERT_STORE_PROV_SYSTEM_W 10
#define CERT_SYSTEM_STORE_LOCATION_MASK 0x00FF0000
#define CERT_SYSTEM_STORE_CURRENT_USER 0x00010000
#define CERT_FIND_SHA1_HASH 0x00010000
#define CERT_KEY_PROV_INFO_PROP_ID 2
#define AT_KEYEXCHANGE 1

typedef struct { DWORD cbData; BYTE *pbData; } CRYPT_BLOB;
typedef struct { char *pszObjId; CRYPT_BLOB Parameters; } CRYPT_ALGORITHM_IDENTIFIER;

typedef struct store STORE;

typedef struct {
    DWORD dwCertEncodingType;
    BYTE *pbCertEncoded;
    DWORD cbCertEncoded;
    void *pCertInfo;
    STORE *hCertStore;
} CERT_CONTEXT;

/* A context handed out to the caller: the public part first, then what it stands for. */
typedef struct {
    CERT_CONTEXT pub;
    X509 *x509;
    int index;
} CONTEXT;

struct store {
    int refs;
    int count;
    X509 **certs;
    char keydir[4096];
};

typedef struct {
    DWORD cbSize;
    DWORD dwMsgAndCertEncodingType;
    DWORD cCertStore;
    STORE **rghCertStore;
    DWORD dwFlags;
} CRYPT_DECRYPT_MESSAGE_PARA;

typedef struct {
    DWORD cbSize;
    DWORD dwMsgEncodingType;
    CONTEXT *pSigningCert;
    CRYPT_ALGORITHM_IDENTIFIER HashAlgorithm;
    void *pvHashAuxInfo;
    DWORD cMsgCert;
    CONTEXT **rgpMsgCert;
    DWORD cMsgCrl;
    void *rgpMsgCrl;
    DWORD cAuthAttr;
    void *rgAuthAttr;
    DWORD cUnauthAttr;
    void *rgUnauthAttr;
    DWORD dwFlags;
    DWORD dwInnerContentType;
} CRYPT_SIGN_MESSAGE_PARA;

typedef struct {
    uint16_t *pwszContainerName;
    uint16_t *pwszProvName;
    DWORD dwProvType;
    DWORD dwFlags;
    DWORD cProvParam;
    void *rgProvParam;
    DWORD dwKeySpec;
} CRYPT_KEY_PROV_INFO;

static BOOL fail(int code)
{
    errno = code;
    return 0;
}

static void *fail_null(int code)
{
    errno = code;
    return NULL;
}

/* <ApplicationData>/.mono/<sub>, as Mono's Environment.GetFolderPath(ApplicationData) finds it. */
static void mono_path(char *out, size_t size, const char *sub)
{
    const char *xdg = getenv("XDG_CONFIG_HOME");
    if (xdg && *xdg)
        snprintf(out, size, "%s/.mono/%s", xdg, sub);
    else
        snprintf(out, size, "%s/.config/.mono/%s", getenv("HOME") ? getenv("HOME") : "", sub);
}

static void store_release(STORE *s)
{
    if (--s->refs > 0)
        return;
    for (int i = 0; i < s->count; i++)
        X509_free(s->certs[i]);
    free(s->certs);
    free(s);
}

/* Reads every *.cer of the store's folder (a store name is matched without regard to case). */
static void store_load(STORE *s, const char *name)
{
    char certs[4096], dir[8192];
    mono_path(certs, sizeof certs, "certs");
    DIR *d = opendir(certs);
    if (!d)
        return;
    struct dirent *e;
    dir[0] = 0;
    while ((e = readdir(d)))
        if (!strcasecmp(e->d_name, name))
            snprintf(dir, sizeof dir, "%s/%s", certs, e->d_name);
    closedir(d);
    if (!dir[0] || !(d = opendir(dir)))
        return;
    while ((e = readdir(d))) {
        size_t n = strlen(e->d_name);
        if (n < 4 || strcasecmp(e->d_name + n - 4, ".cer"))
            continue;
        char file[8448];
        snprintf(file, sizeof file, "%s/%s", dir, e->d_name);
        BIO *b = BIO_new_file(file, "rb");
        X509 *x = b ? d2i_X509_bio(b, NULL) : NULL;
        BIO_free(b);
        if (!x)
            continue;
        s->certs = realloc(s->certs, (s->count + 1) * sizeof *s->certs);
        s->certs[s->count++] = x;
    }
    closedir(d);
}

void *CertOpenStore(intptr_t lpszStoreProvider, DWORD dwEncodingType, void *hCryptProv, DWORD dwFlags, const uint16_t *pvPara)
{
    (void)dwEncodingType; (void)hCryptProv;
    if (lpszStoreProvider != CERT_STORE_PROV_SYSTEM_W || (dwFlags & CERT_SYSTEM_STORE_LOCATION_MASK) != CERT_SYSTEM_STORE_CURRENT_USER || !pvPara)
        return fail_null(E_INVALIDARG);
    char name[256];
    size_t n = 0;
    while (pvPara[n] && n < sizeof name - 1) {
        name[n] = (char)pvPara[n];
        n++;
    }
    name[n] = 0;
    STORE *s = calloc(1, sizeof *s);
    s->refs = 1;
    mono_path(s->keydir, sizeof s->keydir, "keypairs");
    store_load(s, name);
    return s;
}

BOOL CertCloseStore(STORE *hCertStore, DWORD dwFlags)
{
    (void)dwFlags;
    if (hCertStore)
        store_release(hCertStore);
    return 1;
}

static CONTEXT *context_new(STORE *s, int index)
{
    CONTEXT *c = calloc(1, sizeof *c);
    c->x509 = s->certs[index];
    X509_up_ref(c->x509);
    c->index = index;
    c->pub.dwCertEncodingType = 1; /* X509_ASN_ENCODING */
    int len = i2d_X509(c->x509, &c->pub.pbCertEncoded);
    c->pub.cbCertEncoded = len > 0 ? (DWORD)len : 0;
    c->pub.hCertStore = s;
    s->refs++;
    return c;
}

BOOL CertFreeCertificateContext(CONTEXT *pCertContext)
{
    if (pCertContext) {
        X509_free(pCertContext->x509);
        OPENSSL_free(pCertContext->pub.pbCertEncoded);
        store_release(pCertContext->pub.hCertStore);
        free(pCertContext);
    }
    return 1;
}

CONTEXT *CertFindCertificateInStore(STORE *hCertStore, DWORD dwCertEncodingType, DWORD dwFindFlags, DWORD dwFindType, const CRYPT_BLOB *pvFindPara, CONTEXT *pPrevCertContext)
{
    (void)dwCertEncodingType; (void)dwFindFlags;
    int start = pPrevCertContext ? pPrevCertContext->index + 1 : 0;
    CertFreeCertificateContext(pPrevCertContext);
    if (dwFindType != CERT_FIND_SHA1_HASH || !pvFindPara)
        return fail_null(E_INVALIDARG);
    for (int i = start; i < hCertStore->count; i++) {
        unsigned char sha1[20];
        unsigned int len = 0;
        X509_digest(hCertStore->certs[i], EVP_sha1(), sha1, &len);
        if (pvFindPara->cbData == len && !memcmp(pvFindPara->pbData, sha1, len))
            return context_new(hCertStore, i);
    }
    return fail_null(CRYPT_E_NOT_FOUND);
}

/* The key container Mono's X509Store gives the certificate: the hash of its to-be-signed part,
   by the digest of its signature algorithm, in upper-case hex ("" when Mono knows no such digest). */
static void container_name(X509 *x, char out[129])
{
    unsigned char *der = NULL, hash[EVP_MAX_MD_SIZE];
    unsigned int len = 0;
    int md = NID_undef, pk, tag, cls;
    long n;
    out[0] = 0;
    if (!OBJ_find_sigid_algs(X509_get_signature_nid(x), &md, &pk) || md == NID_undef)
        return;
    int size = i2d_X509(x, &der);
    const unsigned char *p = der, *tbs;
    if (size > 0 && !(ASN1_get_object(&p, &n, &tag, &cls, size) & 0x80)) {
        tbs = p;
        if (!(ASN1_get_object(&p, &n, &tag, &cls, size - (p - der)) & 0x80)
            && EVP_Digest(tbs, (p - tbs) + n, hash, &len, EVP_get_digestbynid(md), NULL))
            for (unsigned i = 0; i < len; i++)
                sprintf(out + 2 * i, "%02X", hash[i]);
    }
    OPENSSL_free(der);
}

/* Mono's key file of the certificate ("[type][guid][number].xml"), read whole; NULL if none. */
static char *read_key_file(X509 *x, const char *keydir)
{
    char name[129], guid[48];
    unsigned char md5[16];
    container_name(x, name);
    if (!name[0])
        return NULL;
    EVP_Digest(name, strlen(name), md5, NULL, EVP_md5(), NULL);
    /* new Guid(md5).ToString(): the first three fields little-endian */
    snprintf(guid, sizeof guid, "][%02x%02x%02x%02x-%02x%02x-%02x%02x-%02x%02x-%02x%02x%02x%02x%02x%02x][",
             md5[3], md5[2], md5[1], md5[0], md5[5], md5[4], md5[7], md5[6],
             md5[8], md5[9], md5[10], md5[11], md5[12], md5[13], md5[14], md5[15]);
    DIR *d = opendir(keydir);
    if (!d)
        return NULL;
    char *text = NULL;
    struct dirent *e;
    while (!text && (e = readdir(d))) {
        if (!strstr(e->d_name, guid))
            continue;
        char file[8192];
        snprintf(file, sizeof file, "%s/%s", keydir, e->d_name);
        FILE *f = fopen(file, "rb");
        if (!f)
            continue;
        fseek(f, 0, SEEK_END);
        long size = ftell(f);
        rewind(f);
        text = calloc(1, size + 1);
        if (fread(text, 1, size, f) != (size_t)size) {
            free(text);
            text = NULL;
        }
        fclose(f);
    }
    closedir(d);
    return text;
}

/* One base64 element of the RSAKeyValue, as a big number. */
static BIGNUM *xml_bn(const char *xml, const char *tag)
{
    char open[32], close[32];
    snprintf(open, sizeof open, "<%s>", tag);
    snprintf(close, sizeof close, "</%s>", tag);
    const char *a = strstr(xml, open), *b;
    if (!a || !(b = strstr(a += strlen(open), close)))
        return NULL;
    unsigned char *raw = malloc(b - a + 1);
    char *text = malloc(b - a + 1);
    int n = 0, pad = 0;
    for (const char *p = a; p < b; p++)
        if (!isspace((unsigned char)*p))
            text[n++] = *p;
    text[n] = 0;
    if (n > 0 && text[n - 1] == '=') pad++;
    if (n > 1 && text[n - 2] == '=') pad++;
    int len = EVP_DecodeBlock(raw, (unsigned char *)text, n);
    BIGNUM *bn = len < 0 ? NULL : BN_bin2bn(raw, len - pad, NULL);
    free(raw);
    free(text);
    return bn;
}

/* The certificate's private key from Mono's key pair store, or NULL. */
static EVP_PKEY *load_key(X509 *x, STORE *s)
{
    char *xml = read_key_file(x, s->keydir);
    if (!xml)
        return NULL;
    static const char *tags[] = { "Modulus", "Exponent", "D", "P", "Q", "DP", "DQ", "InverseQ" };
    static const char *names[] = { OSSL_PKEY_PARAM_RSA_N, OSSL_PKEY_PARAM_RSA_E, OSSL_PKEY_PARAM_RSA_D,
                                   OSSL_PKEY_PARAM_RSA_FACTOR1, OSSL_PKEY_PARAM_RSA_FACTOR2,
                                   OSSL_PKEY_PARAM_RSA_EXPONENT1, OSSL_PKEY_PARAM_RSA_EXPONENT2,
                                   OSSL_PKEY_PARAM_RSA_COEFFICIENT1 };
    BIGNUM *bn[8];
    OSSL_PARAM_BLD *bld = OSSL_PARAM_BLD_new();
    int ok = 1;
    for (int i = 0; i < 8; i++) {
        bn[i] = xml_bn(xml, tags[i]);
        ok = ok && bn[i] && OSSL_PARAM_BLD_push_BN(bld, names[i], bn[i]);
    }
    free(xml);
    EVP_PKEY *key = NULL;
    OSSL_PARAM *params = ok ? OSSL_PARAM_BLD_to_param(bld) : NULL;
    EVP_PKEY_CTX *ctx = params ? EVP_PKEY_CTX_new_from_name(NULL, "RSA", NULL) : NULL;
    if (!ctx || EVP_PKEY_fromdata_init(ctx) <= 0 || EVP_PKEY_fromdata(ctx, &key, EVP_PKEY_KEYPAIR, params) <= 0)
        key = NULL;
    if (key && X509_check_private_key(x, key) != 1) {
        EVP_PKEY_free(key);
        key = NULL;
    }
    EVP_PKEY_CTX_free(ctx);
    OSSL_PARAM_free(params);
    OSSL_PARAM_BLD_free(bld);
    for (int i = 0; i < 8; i++)
        BN_free(bn[i]);
    return key;
}

BOOL CertGetCertificateContextProperty(CONTEXT *pCertContext, DWORD dwPropId, void *pvData, DWORD *pcbData)
{
    if (dwPropId != CERT_KEY_PROV_INFO_PROP_ID)
        return fail(CRYPT_E_NOT_FOUND);
    char *xml = read_key_file(pCertContext->x509, pCertContext->pub.hCertStore->keydir);
    if (!xml)
        return fail(CRYPT_E_NOT_FOUND);
    const char *type = strstr(xml, "<Provider Type=\"");
    DWORD provType = type ? (DWORD)atoi(type + 16) : 1;
    free(xml);
    char name[129];
    container_name(pCertContext->x509, name);
    size_t chars = strlen(name) + 1;
    DWORD need = sizeof(CRYPT_KEY_PROV_INFO) + chars * sizeof(uint16_t);
    if (!pvData) {
        *pcbData = need;
        return 1;
    }
    if (*pcbData < need) {
        *pcbData = need;
        return fail(ERROR_MORE_DATA);
    }
    CRYPT_KEY_PROV_INFO *info = pvData;
    memset(info, 0, sizeof *info);
    info->pwszContainerName = (uint16_t *)(info + 1);
    for (size_t i = 0; i < chars; i++)
        info->pwszContainerName[i] = (unsigned char)name[i];
    info->dwProvType = provType;
    info->dwKeySpec = AT_KEYEXCHANGE;
    *pcbData = need;
    return 1;
}

/* Copies a result out the CryptoAPI way: a size query with no buffer, ERROR_MORE_DATA if short. */
static BOOL give_out(BIO *out, BYTE *pb, DWORD *pcb)
{
    char *data;
    long len = BIO_get_mem_data(out, &data);
    if (!pb) {
        *pcb = (DWORD)len;
        BIO_free(out);
        return 1;
    }
    if (*pcb < (DWORD)len) {
        *pcb = (DWORD)len;
        BIO_free(out);
        return fail(ERROR_MORE_DATA);
    }
    memcpy(pb, data, len);
    *pcb = (DWORD)len;
    BIO_free(out);
    return 1;
}

/* Enveloped (PKCS#7/CMS) data decrypted with the key of a recipient certificate found in the given stores. */
BOOL CryptDecryptMessage(const CRYPT_DECRYPT_MESSAGE_PARA *pDecryptPara, const BYTE *pbEncryptedBlob, DWORD cbEncryptedBlob,
                         BYTE *pbDecrypted, DWORD *pcbDecrypted, CONTEXT **ppXchgCert)
{
    if (ppXchgCert)
        *ppXchgCert = NULL;
    const unsigned char *p = pbEncryptedBlob;
    CMS_ContentInfo *cms = d2i_CMS_ContentInfo(NULL, &p, cbEncryptedBlob);
    if (!cms)
        return fail(CRYPT_E_ASN1_BADTAG);
    if (OBJ_obj2nid(CMS_get0_type(cms)) != NID_pkcs7_enveloped) {
        CMS_ContentInfo_free(cms);
        return fail(CRYPT_E_UNEXPECTED_MSG_TYPE);
    }
    STACK_OF(CMS_RecipientInfo) *ris = CMS_get0_RecipientInfos(cms);
    for (DWORD si = 0; si < pDecryptPara->cCertStore; si++) {
        STORE *s = pDecryptPara->rghCertStore[si];
        for (int ci = 0; ci < s->count; ci++) {
            int recipient = 0;
            for (int ri = 0; ri < sk_CMS_RecipientInfo_num(ris); ri++) {
                CMS_RecipientInfo *info = sk_CMS_RecipientInfo_value(ris, ri);
                recipient |= CMS_RecipientInfo_type(info) == CMS_RECIPINFO_TRANS && !CMS_RecipientInfo_ktri_cert_cmp(info, s->certs[ci]);
            }
            EVP_PKEY *key = recipient ? load_key(s->certs[ci], s) : NULL;
            if (!key)
                continue;
            BIO *out = BIO_new(BIO_s_mem());
            int ok = CMS_decrypt(cms, key, s->certs[ci], NULL, out, CMS_BINARY);
            EVP_PKEY_free(key);
            CMS_ContentInfo_free(cms);
            if (!ok) {
                BIO_free(out);
                return fail(NTE_BAD_DATA);
            }
            if (ppXchgCert && pbDecrypted)
                *ppXchgCert = context_new(s, ci);
            return give_out(out, pbDecrypted, pcbDecrypted);
        }
    }
    CMS_ContentInfo_free(cms);
    return fail(CRYPT_E_NO_DECRYPT_CERT);
}

/* The digest named by a hash OID or by a signature OID (whose hash part is taken). */
static const EVP_MD *digest_of(const char *oid)
{
    int nid = oid ? OBJ_txt2nid(oid) : NID_undef, md = NID_undef, pk;
    if (nid == NID_undef)
        return NULL;
    if (!OBJ_find_sigid_algs(nid, &md, &pk))
        md = nid;
    return EVP_get_digestbynid(md);
}

/* PKCS#7 signed data over the joined content, by the signing certificate's key; attached or detached. */
BOOL CryptSignMessage(const CRYPT_SIGN_MESSAGE_PARA *pSignPara, BOOL fDetachedSignature, DWORD cToBeSigned,
                      const BYTE **rgpbToBeSigned, const DWORD *rgcbToBeSigned, BYTE *pbSignedBlob, DWORD *pcbSignedBlob)
{
    const EVP_MD *md = digest_of(pSignPara->HashAlgorithm.pszObjId);
    if (!md)
        return fail(NTE_BAD_ALGID);
    CONTEXT *signer = pSignPara->pSigningCert;
    EVP_PKEY *key = load_key(signer->x509, signer->pub.hCertStore);
    if (!key)
        return fail(NTE_BAD_KEYSET);
    BIO *in = BIO_new(BIO_s_mem());
    for (DWORD i = 0; i < cToBeSigned; i++)
        BIO_write(in, rgpbToBeSigned[i], (int)rgcbToBeSigned[i]);
    /* No authenticated attributes given: the signature is over the content itself. */
    int flags = CMS_BINARY | CMS_NOATTR | CMS_NOCERTS | CMS_PARTIAL | (fDetachedSignature ? CMS_DETACHED : 0);
    CMS_ContentInfo *cms = CMS_sign(NULL, NULL, NULL, NULL, flags);
    int ok = cms && CMS_add1_signer(cms, signer->x509, key, md, flags);
    for (DWORD i = 0; ok && i < pSignPara->cMsgCert; i++)
        ok = CMS_add1_cert(cms, pSignPara->rgpMsgCert[i]->x509);
    ok = ok && CMS_final(cms, in, NULL, flags);
    BIO *out = BIO_new(BIO_s_mem());
    ok = ok && i2d_CMS_bio(out, cms) > 0;
    CMS_ContentInfo_free(cms);
    EVP_PKEY_free(key);
    BIO_free(in);
    if (!ok) {
        BIO_free(out);
        return fail(NTE_BAD_DATA);
    }
    return give_out(out, pbSignedBlob, pcbSignedBlob);
}
