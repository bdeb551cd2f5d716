/*
 * Stand-in for the encryption library ccaCrypt.dll, built to a file of that name.
 * It encrypts for real with OpenSSL: AES-128-CBC with PKCS#7 padding, a random
 * 16-byte IV written before the ciphertext. ccaCryptIF calls it through Mono's
 * calli, which hands each byte[] over as a pointer to the array object: its
 * elements start 4 pointer widths after that pointer.
 */
#include <stdlib.h>
#include <string.h>
#include <openssl/evp.h>
#include <openssl/rand.h>

#define ELEMENTS(array) ((unsigned char *)(array) + 4 * sizeof(void *))

static unsigned char key[16];

void setKey(void *key_array) { memcpy(key, ELEMENTS(key_array), sizeof key); }

int getEncryptionBufferSize(int in_size) { return 16 + (in_size / 16 + 1) * 16; }

int getDecryptionBufferSize(void *in_data, int in_size)
{
    (void)in_data;
    return in_size < 16 ? 0 : in_size - 16;
}

int getEncryption(void *in_data, int in_size, void *out_data)
{
    unsigned char *out = ELEMENTS(out_data);
    EVP_CIPHER_CTX *ctx = EVP_CIPHER_CTX_new();
    int length = 0, last = 0, written = -1;

    if (RAND_bytes(out, 16) == 1
        && EVP_EncryptInit_ex(ctx, EVP_aes_128_cbc(), NULL, key, out) == 1
        && EVP_EncryptUpdate(ctx, out + 16, &length, ELEMENTS(in_data), in_size) == 1
        && EVP_EncryptFinal_ex(ctx, out + 16 + length, &last) == 1)
        written = 16 + length + last;
    EVP_CIPHER_CTX_free(ctx);
    return written;
}

int getDecryption(void *in_data, int in_size, void *out_data)
{
    unsigned char *in = ELEMENTS(in_data);
    unsigned char *plain = malloc(in_size + 16);
    EVP_CIPHER_CTX *ctx = EVP_CIPHER_CTX_new();
    int length = 0, last = 0, written = -1;

    if (in_size >= 32 && in_size % 16 == 0
        && EVP_DecryptInit_ex(ctx, EVP_aes_128_cbc(), NULL, key, in) == 1
        && EVP_DecryptUpdate(ctx, plain, &length, in + 16, in_size - 16) == 1
        && EVP_DecryptFinal_ex(ctx, plain + length, &last) == 1) {
        written = length + last;
        memcpy(ELEMENTS(out_data), plain, written);
    }
    EVP_CIPHER_CTX_free(ctx);
    free(plain);
    return written;
}
