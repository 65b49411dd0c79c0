-- Stand-in for uuidv7(), built into PostgreSQL 18 and missing from older servers.
-- Run it once in a database before migrating that database on a server older than 18:
--   psql "$CONNECTION" -f stubs/postgresql/uuidv7.sql
-- Returns a version-7 UUID (RFC 9562): 48-bit Unix milliseconds, then the version (0111)
-- and variant (10) bits, the rest random (taken from gen_random_uuid(), a version-4 UUID).
CREATE OR REPLACE FUNCTION public.uuidv7() RETURNS uuid
LANGUAGE sql VOLATILE
AS $$
    SELECT encode(
        set_bit(
            set_bit(
                overlay(uuid_send(gen_random_uuid())
                    PLACING substring(int8send(floor(extract(epoch FROM clock_timestamp()) * 1000)::bigint) FROM 3)
                    FROM 1 FOR 6),
                52, 1),
            53, 1),
        'hex')::uuid;
$$;
