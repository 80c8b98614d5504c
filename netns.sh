#!/usr/bin/env bash
# Runs the given command in a new network namespace that has loopback only, with multicast on it,
# so that the driver's SSDP search (239.255.255.250:1900) reaches this machine alone. Needs root.
exec unshare -n bash -c 'ip link set lo up && ip link set lo multicast on && ip route add 224.0.0.0/4 dev lo && exec "$@"' netns "$@"
