// Stand-in for the native accmutil.dll: encrypts strings with a key of its own and keeps the private
// values of registry keys in a file of its own ($ACCMUTIL_STORE, default /var/lib/accmutil/private.txt).
// Built by DotDcmLib/DotDcmLib.csproj: gcc -shared -fPIC -o libaccmutil.so accmutil.c
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <unistd.h>
#include <sys/stat.h>

static const char *own_key_ = "accmutil stand-in key 5f3a91c7e2d84b06";

// keystream: xorshift64 seeded with the FNV-1a hash of the key
static uint64_t key_seed(const char *enc_key)
{
	uint64_t s = 14695981039346656037ULL;
	for (const char *k = enc_key ? enc_key : own_key_; *k; k++)
		s = (s ^ (unsigned char)*k) * 1099511628211ULL;
	return s;
}

static unsigned char key_byte(uint64_t *s)
{
	*s ^= *s << 13; *s ^= *s >> 7; *s ^= *s << 17;
	return (unsigned char)(*s >> 32);
}

// plain text -> hex of (bytes XOR keystream)
int EncryptString(const char *instr, char *outstr, uint32_t *out_size, const char *enc_key)
{
	if (instr == NULL || 2 * strlen(instr) + 1 > *out_size)
		return 0;
	uint64_t s = key_seed(enc_key);
	size_t i;
	for (i = 0; instr[i]; i++)
		sprintf(outstr + 2 * i, "%02x", (unsigned char)instr[i] ^ key_byte(&s));
	outstr[2 * i] = '\0';
	*out_size = (uint32_t)(2 * i);
	return 1;
}

int DecryptString(const char *instr, char *outstr, uint32_t *out_size, const char *enc_key)
{
	if (instr == NULL)
		return 0;
	size_t n = strlen(instr);
	if (n % 2 || n / 2 + 1 > *out_size)
		return 0;
	uint64_t s = key_seed(enc_key);
	unsigned int b;
	for (size_t i = 0; i < n / 2; i++) {
		if (sscanf(instr + 2 * i, "%2x", &b) != 1)
			return 0;
		outstr[i] = (char)(b ^ key_byte(&s));
	}
	outstr[n / 2] = '\0';
	*out_size = (uint32_t)(n / 2);
	return 1;
}

static const char *store_path(void)
{
	const char *p = getenv("ACCMUTIL_STORE");
	return p && *p ? p : "/var/lib/accmutil/private.txt";
}

// store lines: "<key>\t<subkey>\t<name>\t<encrypted value>"; names compare without case as in the registry
static char *line_prefix(uintptr_t key, const char *subkey, const char *name)
{
	size_t n = strlen(subkey) + strlen(name) + 24;
	char *prefix = malloc(n);
	snprintf(prefix, n, "%lx\t%s\t%s\t", (unsigned long)key, subkey, name);
	return prefix;
}

int RegSetPrivateValue(uintptr_t key, const char *subkey, const char *name, const char *value, const char *enc_key)
{
	if (subkey == NULL || name == NULL || value == NULL)
		return 0;
	const char *path = store_path();
	char dir[4096], tmp[4200];
	snprintf(dir, sizeof dir, "%s", path);
	char *slash = strrchr(dir, '/');
	if (slash && slash != dir) {
		*slash = '\0';
		mkdir(dir, 0700);
	}
	snprintf(tmp, sizeof tmp, "%s.%d", path, (int)getpid());
	uint32_t size = (uint32_t)(2 * strlen(value) + 1);
	char *enc = malloc(size);
	char *prefix = line_prefix(key, subkey, name);
	FILE *out = fopen(tmp, "w");
	int rc = 0;
	if (out != NULL && EncryptString(value, enc, &size, enc_key) == 1) {
		FILE *in = fopen(path, "r");
		char *line = NULL;
		size_t cap = 0;
		while (in != NULL && getline(&line, &cap, in) > 0)
			if (strncasecmp(line, prefix, strlen(prefix)) != 0)
				fputs(line, out);
		if (in != NULL)
			fclose(in);
		free(line);
		fprintf(out, "%s%s\n", prefix, enc);
		rc = fclose(out) == 0 && rename(tmp, path) == 0;
		out = NULL;
	}
	if (out != NULL)
		fclose(out);
	if (!rc)
		unlink(tmp);
	free(enc);
	free(prefix);
	return rc;
}

int RegGetPrivateValue(uintptr_t key, const char *subkey, const char *name, char *value, uint32_t *value_size, const char *enc_key)
{
	if (subkey == NULL || name == NULL)
		return 0;
	FILE *in = fopen(store_path(), "r");
	if (in == NULL)
		return 0;
	char *prefix = line_prefix(key, subkey, name);
	char *line = NULL;
	size_t cap = 0;
	int rc = 0;
	while (getline(&line, &cap, in) > 0)
		if (strncasecmp(line, prefix, strlen(prefix)) == 0) {
			line[strcspn(line, "\n")] = '\0';
			rc = DecryptString(line + strlen(prefix), value, value_size, enc_key);
			break;
		}
	fclose(in);
	free(line);
	free(prefix);
	return rc;
}
