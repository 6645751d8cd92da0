/*
 * Stands in for Windows CE's iphlpapi.dll (IP Helper): GetIpAddrTable and GetAdaptersAddresses,
 * the two calls src/Common/Network.cs makes to show the device's own address, mask, gateway and MAC
 * in Setup -> Communication. Answers from this machine's interfaces (getifaddrs, /proc/net/route);
 * reads only, never changes anything. Built into stubs/libiphlpapi.so by stubs/build.sh; Mono finds
 * it as libiphlpapi.so on the library path (stubs/start.sh and tests/run.sh put stubs/ on
 * LD_LIBRARY_PATH).
 *
 * Layouts are the 64-bit ones Network.cs declares (IP_ADAPTER_ADDRESSES up to FirstPrefix, Windows
 * sockaddr families: AF_INET 2, AF_INET6 23). Adapters and address rows come in this order: the
 * interfaces that hold a default route first, then the others by index, loopback last.
 * Each adapter but loopback lists this machine's DNS servers, the nameserver lines of
 * /etc/resolv.conf.
 */
#define _GNU_SOURCE
#include <arpa/inet.h>
#include <ifaddrs.h>
#include <net/if.h>
#include <net/if_arp.h>
#include <netinet/in.h>
#include <netpacket/packet.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define ERROR_SUCCESS 0
#define ERROR_INVALID_PARAMETER 87
#define ERROR_BUFFER_OVERFLOW 111
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_NO_DATA 232
#define WIN_AF_INET 2
#define WIN_AF_INET6 23
#define GAA_FLAG_SKIP_UNICAST 0x1
#define GAA_FLAG_SKIP_DNS_SERVER 0x8

typedef struct { void *lpSockaddr; int32_t iSockaddrLength; } SOCKET_ADDRESS;

typedef struct UNICAST {
    uint32_t Length, Flags;
    struct UNICAST *Next;
    SOCKET_ADDRESS Address;
    int32_t PrefixOrigin, SuffixOrigin, DadState;
    uint32_t ValidLifetime, PreferredLifetime, LeaseLifetime;
    uint8_t OnLinkPrefixLength;
} IP_ADAPTER_UNICAST_ADDRESS;

typedef struct DNS {
    uint32_t Length, Flags;
    struct DNS *Next;
    SOCKET_ADDRESS Address;
} IP_ADAPTER_DNS_SERVER_ADDRESS;

typedef struct ADAPTER {
    uint32_t Length, IfIndex;
    struct ADAPTER *Next;
    char *AdapterName;
    IP_ADAPTER_UNICAST_ADDRESS *FirstUnicastAddress;
    void *FirstAnycastAddress, *FirstMulticastAddress;
    IP_ADAPTER_DNS_SERVER_ADDRESS *FirstDnsServerAddress;
    uint16_t *DnsSuffix, *Description, *FriendlyName;
    uint8_t PhysicalAddress[8];
    uint32_t PhysicalAddressLength, Flags, Mtu, IfType, OperStatus, Ipv6IfIndex;
    uint32_t ZoneIndices[16];
    void *FirstPrefix;
} IP_ADAPTER_ADDRESSES;

/* Windows sockaddr_in / sockaddr_in6 (16 and 28 bytes). */
typedef struct { uint16_t family, port; uint8_t addr[4]; uint8_t zero[8]; } WIN_SOCKADDR_IN;
typedef struct { uint16_t family, port; uint32_t flowinfo; uint8_t addr[16]; uint32_t scope; } WIN_SOCKADDR_IN6;

typedef struct {
    uint32_t address, index, mask, bcast;
    uint32_t reasmSize;
    uint16_t unused1, type;
} MIB_IPADDRROW;

#define MAXADDR 16
struct iface {
    char name[IF_NAMESIZE];
    unsigned index, flags, mtu, hatype;
    uint8_t mac[8];
    unsigned maclen;
    int n4, n6, ngw;   /* ngw: default routes through the interface */
    struct in_addr a4[MAXADDR], m4[MAXADDR], b4[MAXADDR];
    struct in6_addr a6[MAXADDR];
    unsigned p6[MAXADDR], scope6[MAXADDR];
};

/* This machine's DNS servers: family (AF_INET or AF_INET6) and address. */
struct dns { int family; uint8_t addr[16]; };

static int load_dns(struct dns *list)
{
    char line[256], word[16], text[INET6_ADDRSTRLEN];
    int n = 0;
    FILE *f = fopen("/etc/resolv.conf", "r");
    if (!f) return 0;
    while (n < MAXADDR && fgets(line, sizeof line, f))
        if (sscanf(line, "%15s %45s", word, text) == 2 && strcmp(word, "nameserver") == 0) {
            if (inet_pton(AF_INET, text, list[n].addr) == 1) list[n++].family = AF_INET;
            else if (inet_pton(AF_INET6, text, list[n].addr) == 1) list[n++].family = AF_INET6;
        }
    fclose(f);
    return n;
}

static unsigned read_uint(const char *name, const char *file)
{
    char path[128];
    unsigned v = 0;
    snprintf(path, sizeof path, "/sys/class/net/%s/%s", name, file);
    FILE *f = fopen(path, "r");
    if (f) { if (fscanf(f, "%u", &v) != 1) v = 0; fclose(f); }
    return v;
}

static unsigned prefix_len(const uint8_t *mask, int bytes)
{
    unsigned n = 0;
    for (int i = 0; i < bytes; i++) n += __builtin_popcount(mask[i]);
    return n;
}

static int rank(const struct iface *f)
{
    return (f->flags & IFF_LOOPBACK) ? 2 : f->ngw > 0 ? 0 : 1;
}

static int cmp_iface(const void *a, const void *b)
{
    const struct iface *x = a, *y = b;
    if (rank(x) != rank(y)) return rank(x) - rank(y);
    return (int)x->index - (int)y->index;
}

/* Reads this machine's interfaces into a newly allocated array, ordered as the header says. */
static struct iface *load(int *count)
{
    struct ifaddrs *list, *a;
    struct iface *ifs = NULL;
    int n = 0;
    if (getifaddrs(&list) != 0) { *count = 0; return NULL; }
    for (a = list; a; a = a->ifa_next) {
        int i;
        for (i = 0; i < n && strcmp(ifs[i].name, a->ifa_name) != 0; i++) ;
        if (i == n) {
            ifs = realloc(ifs, (n + 1) * sizeof *ifs);
            memset(&ifs[n], 0, sizeof *ifs);
            snprintf(ifs[n].name, IF_NAMESIZE, "%s", a->ifa_name);
            ifs[n].index = if_nametoindex(a->ifa_name);
            ifs[n].flags = a->ifa_flags;
            ifs[n].mtu = read_uint(a->ifa_name, "mtu");
            n++;
        }
        struct iface *f = &ifs[i];
        if (!a->ifa_addr) continue;
        if (a->ifa_addr->sa_family == AF_PACKET) {
            struct sockaddr_ll *ll = (struct sockaddr_ll *)a->ifa_addr;
            f->hatype = ll->sll_hatype;
            f->maclen = ll->sll_halen > 8 ? 8 : ll->sll_halen;
            memcpy(f->mac, ll->sll_addr, f->maclen);
        } else if (a->ifa_addr->sa_family == AF_INET && f->n4 < MAXADDR) {
            f->a4[f->n4] = ((struct sockaddr_in *)a->ifa_addr)->sin_addr;
            f->m4[f->n4] = a->ifa_netmask ? ((struct sockaddr_in *)a->ifa_netmask)->sin_addr : (struct in_addr){0};
            f->b4[f->n4] = (a->ifa_flags & IFF_BROADCAST) && a->ifa_broadaddr
                ? ((struct sockaddr_in *)a->ifa_broadaddr)->sin_addr : (struct in_addr){0};
            f->n4++;
        } else if (a->ifa_addr->sa_family == AF_INET6 && f->n6 < MAXADDR) {
            struct sockaddr_in6 *s6 = (struct sockaddr_in6 *)a->ifa_addr;
            f->a6[f->n6] = s6->sin6_addr;
            f->scope6[f->n6] = s6->sin6_scope_id;
            f->p6[f->n6] = a->ifa_netmask ? prefix_len(((struct sockaddr_in6 *)a->ifa_netmask)->sin6_addr.s6_addr, 16) : 0;
            f->n6++;
        }
    }
    freeifaddrs(list);

    /* Default routes: destination 0, flag RTF_GATEWAY (2); the kernel prints addresses as s_addr. */
    FILE *r = fopen("/proc/net/route", "r");
    if (r) {
        char line[256], name[IF_NAMESIZE + 1];
        unsigned dest, gw, flags;
        while (fgets(line, sizeof line, r))
            if (sscanf(line, "%16s %x %x %x", name, &dest, &gw, &flags) == 4 && dest == 0 && (flags & 2))
                for (int i = 0; i < n; i++)
                    if (strcmp(ifs[i].name, name) == 0)
                        ifs[i].ngw++;
        fclose(r);
    }
    qsort(ifs, n, sizeof *ifs, cmp_iface);
    *count = n;
    return ifs;
}

static int cmp_row(const void *a, const void *b)
{
    uint32_t x = ntohl(((const MIB_IPADDRROW *)a)->address), y = ntohl(((const MIB_IPADDRROW *)b)->address);
    return x < y ? -1 : x > y;
}

uint32_t GetIpAddrTable(void *pIpAddrTable, uint32_t *pdwSize, int bOrder)
{
    if (!pdwSize) return ERROR_INVALID_PARAMETER;
    int n, rows = 0;
    struct iface *ifs = load(&n);
    for (int i = 0; i < n; i++) rows += ifs[i].n4;
    uint32_t need = 4 + rows * sizeof(MIB_IPADDRROW);
    if (!pIpAddrTable || *pdwSize < need) { *pdwSize = need; free(ifs); return ERROR_INSUFFICIENT_BUFFER; }

    MIB_IPADDRROW *row = (MIB_IPADDRROW *)((char *)pIpAddrTable + 4);
    *(uint32_t *)pIpAddrTable = rows;
    for (int i = 0, k = 0; i < n; i++)
        for (int j = 0; j < ifs[i].n4; j++, k++) {
            row[k].address = ifs[i].a4[j].s_addr;
            row[k].index = ifs[i].index;
            row[k].mask = ifs[i].m4[j].s_addr;
            row[k].bcast = ifs[i].b4[j].s_addr;
            row[k].reasmSize = 65535;
            row[k].unused1 = 0;
            row[k].type = 1; /* MIB_IPADDR_PRIMARY */
        }
    if (bOrder) qsort(row, rows, sizeof *row, cmp_row);
    free(ifs);
    return ERROR_SUCCESS;
}

/* Bump allocator inside the caller's buffer, 8-byte aligned. */
static char *take(char **p, size_t size)
{
    char *r = *p;
    *p += (size + 7) & ~(size_t)7;
    return r;
}

static uint16_t *wide(char **p, const char *s, int dry)
{
    size_t len = strlen(s);
    uint16_t *w = (uint16_t *)take(p, (len + 1) * 2);
    for (size_t i = 0; i <= len && !dry; i++) w[i] = (unsigned char)s[i];
    return w;
}

/* Lays the adapters out from base (or only measures when base is NULL); returns the size. */
static size_t layout(char *base, struct iface *ifs, int n, uint32_t family, uint32_t flags)
{
    struct dns servers[MAXADDR];
    int nservers = (flags & GAA_FLAG_SKIP_DNS_SERVER) ? 0 : load_dns(servers);
    char *p = base ? base : (char *)0x1000, *start = p; /* 0x1000: a dry run only measures */
    IP_ADAPTER_ADDRESSES *prev = NULL;
    int dry = base == NULL;
    for (int i = 0; i < n; i++) {
        struct iface *f = &ifs[i];
        IP_ADAPTER_ADDRESSES *ad = (IP_ADAPTER_ADDRESSES *)take(&p, sizeof *ad);
        char *name = take(&p, strlen(f->name) + 1);
        uint16_t *suffix = wide(&p, "", dry), *desc = wide(&p, f->name, dry), *friendly = wide(&p, f->name, dry);
        if (!dry) {
            memset(ad, 0, sizeof *ad);
            ad->Length = sizeof *ad;
            ad->IfIndex = f->index;
            ad->AdapterName = strcpy(name, f->name);
            ad->DnsSuffix = suffix;
            ad->Description = desc;
            ad->FriendlyName = friendly;
            memcpy(ad->PhysicalAddress, f->mac, f->maclen);
            ad->PhysicalAddressLength = f->maclen;
            ad->Mtu = f->mtu;
            ad->IfType = (f->flags & IFF_LOOPBACK) ? 24 : f->hatype == ARPHRD_ETHER ? 6 : 1;
            ad->OperStatus = (f->flags & IFF_UP) && (f->flags & IFF_RUNNING) ? 1 : 2;
            ad->Ipv6IfIndex = f->n6 ? f->index : 0;
            if (prev) prev->Next = ad;
        }
        prev = ad;

        IP_ADAPTER_UNICAST_ADDRESS **uni = dry ? NULL : &ad->FirstUnicastAddress;
        if (!(flags & GAA_FLAG_SKIP_UNICAST)) {
            for (int j = 0; j < f->n4 && family != WIN_AF_INET6; j++) {
                IP_ADAPTER_UNICAST_ADDRESS *u = (IP_ADAPTER_UNICAST_ADDRESS *)take(&p, sizeof *u);
                WIN_SOCKADDR_IN *sa = (WIN_SOCKADDR_IN *)take(&p, sizeof *sa);
                if (dry) continue;
                memset(u, 0, sizeof *u); memset(sa, 0, sizeof *sa);
                sa->family = WIN_AF_INET;
                memcpy(sa->addr, &f->a4[j], 4);
                u->Length = sizeof *u;
                u->Address.lpSockaddr = sa;
                u->Address.iSockaddrLength = sizeof *sa;
                u->DadState = 4; /* IpDadStatePreferred */
                u->ValidLifetime = u->PreferredLifetime = u->LeaseLifetime = 0xffffffff;
                u->OnLinkPrefixLength = prefix_len((uint8_t *)&f->m4[j], 4);
                *uni = u; uni = &u->Next;
            }
            for (int j = 0; j < f->n6 && family != WIN_AF_INET; j++) {
                IP_ADAPTER_UNICAST_ADDRESS *u = (IP_ADAPTER_UNICAST_ADDRESS *)take(&p, sizeof *u);
                WIN_SOCKADDR_IN6 *sa = (WIN_SOCKADDR_IN6 *)take(&p, sizeof *sa);
                if (dry) continue;
                memset(u, 0, sizeof *u); memset(sa, 0, sizeof *sa);
                sa->family = WIN_AF_INET6;
                memcpy(sa->addr, &f->a6[j], 16);
                sa->scope = f->scope6[j];
                u->Length = sizeof *u;
                u->Address.lpSockaddr = sa;
                u->Address.iSockaddrLength = sizeof *sa;
                u->DadState = 4;
                u->ValidLifetime = u->PreferredLifetime = u->LeaseLifetime = 0xffffffff;
                u->OnLinkPrefixLength = f->p6[j];
                *uni = u; uni = &u->Next;
            }
        }
        IP_ADAPTER_DNS_SERVER_ADDRESS **dns = dry ? NULL : &ad->FirstDnsServerAddress;
        for (int j = 0; j < nservers && !(f->flags & IFF_LOOPBACK); j++) {
            int v6 = servers[j].family == AF_INET6;
            IP_ADAPTER_DNS_SERVER_ADDRESS *d = (IP_ADAPTER_DNS_SERVER_ADDRESS *)take(&p, sizeof *d);
            size_t size = v6 ? sizeof(WIN_SOCKADDR_IN6) : sizeof(WIN_SOCKADDR_IN);
            char *sa = take(&p, size);
            if (dry) continue;
            memset(d, 0, sizeof *d); memset(sa, 0, size);
            if (v6) {
                ((WIN_SOCKADDR_IN6 *)sa)->family = WIN_AF_INET6;
                memcpy(((WIN_SOCKADDR_IN6 *)sa)->addr, servers[j].addr, 16);
            } else {
                ((WIN_SOCKADDR_IN *)sa)->family = WIN_AF_INET;
                memcpy(((WIN_SOCKADDR_IN *)sa)->addr, servers[j].addr, 4);
            }
            d->Length = sizeof *d;
            d->Address.lpSockaddr = sa;
            d->Address.iSockaddrLength = size;
            *dns = d; dns = &d->Next;
        }
    }
    return p - start;
}

uint32_t GetAdaptersAddresses(uint32_t Family, uint32_t Flags, void *Reserved,
                              IP_ADAPTER_ADDRESSES *pAdapterAddresses, uint32_t *pOutBufLen)
{
    (void)Reserved;
    if (!pOutBufLen || (Family != 0 && Family != WIN_AF_INET && Family != WIN_AF_INET6))
        return ERROR_INVALID_PARAMETER;
    int n;
    struct iface *ifs = load(&n);
    if (n == 0) { free(ifs); return ERROR_NO_DATA; }
    size_t need = layout(NULL, ifs, n, Family, Flags);
    if (!pAdapterAddresses || *pOutBufLen < need) {
        *pOutBufLen = need;
        free(ifs);
        return ERROR_BUFFER_OVERFLOW;
    }
    layout((char *)pAdapterAddresses, ifs, n, Family, Flags);
    free(ifs);
    return ERROR_SUCCESS;
}
