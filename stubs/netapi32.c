/* Stand-in for the Windows library netapi32.dll, which Mono lacks. The build compiles it into
   libnetapi32.so beside each program. It reports this machine as joined to no domain or workgroup,
   so Encryption.GetSecretKey falls back to the machine name. */
#include <stdint.h>
#include <stdlib.h>

enum { NetSetupUnknownStatus, NetSetupUnjoined, NetSetupWorkgroupName, NetSetupDomainName };

int NetGetJoinInformation(const uint16_t *server, uint16_t **name, int *status)
{
    (void)server;
    *name = calloc(1, sizeof(uint16_t));
    *status = NetSetupUnjoined;
    return *name ? 0 : 8; /* ERROR_NOT_ENOUGH_MEMORY */
}

int NetApiBufferFree(void *buffer)
{
    free(buffer);
    return 0;
}
