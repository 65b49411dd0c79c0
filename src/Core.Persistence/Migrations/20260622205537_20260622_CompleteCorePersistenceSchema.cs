/*
 * Applies the schema as raw PostgreSQL text rather than EF Core operation builders. Up creates
 * eighteen schemas when absent, then every table, then every index; Down drops those tables and
 * then the same schemas. Each direction is one SQL batch, so statement order carries every
 * dependency: schemas before tables, referenced tables before the tables whose foreign keys point
 * at them, and tables before indexes. Up creates neither the identity and tenancy schemas nor
 * tenancy.tenants and identity.users, yet it places tables in identity and adds foreign keys to
 * both tables, so all of them must exist first.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Core.Persistence.Migrations;

public partial class _20260622_CompleteCorePersistenceSchema : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Each DO block looks the schema up in pg_namespace and creates it only when absent, so a
        // database that already has the jobs schema passes that step. The CREATE TABLE and CREATE
        // INDEX statements carry no such guard and fail if the object exists. Unique indexes over
        // nullable columns add NULLS NOT DISTINCT, so nulls compare equal: two canonical_terms
        // rows with null product_area and canonical_key 'k' collide. Index names longer than 63
        // characters are cut and end in ~. The uuidv7() defaults need that function in the
        // database.
        migrationBuilder.Sql(
            """
            DO $EF$
            BEGIN
                IF NOT EXISTS(SELECT 1 FROM pg_namespace WHERE nspname = 'reporting') THEN
                    CREATE SCHEMA reporting;
                END IF;
            END $EF$;
            DO $EF$
            BEGIN
                IF NOT EXISTS(SELECT 1 FROM pg_namespace WHERE nspname = 'apigateway') THEN
                    CREATE SCHEMA apigateway;
                END IF;
            END $EF$;
            DO $EF$
            BEGIN
                IF NOT EXISTS(SELECT 1 FROM pg_namespace WHERE nspname = 'versioning') THEN
                    CREATE SCHEMA versioning;
                END IF;
            END $EF$;
            DO $EF$
            BEGIN
                IF NOT EXISTS(SELECT 1 FROM pg_namespace WHERE nspname = 'audit') THEN
                    CREATE SCHEMA audit;
                END IF;
            END $EF$;
            DO $EF$
            BEGIN
                IF NOT EXISTS(SELECT 1 FROM pg_namespace WHERE nspname = 'automation') THEN
                    CREATE SCHEMA automation;
                END IF;
            END $EF$;
            DO $EF$
            BEGIN
                IF NOT EXISTS(SELECT 1 FROM pg_namespace WHERE nspname = 'platform') THEN
                    CREATE SCHEMA platform;
                END IF;
            END $EF$;
            DO $EF$
            BEGIN
                IF NOT EXISTS(SELECT 1 FROM pg_namespace WHERE nspname = 'terminology') THEN
                    CREATE SCHEMA terminology;
                END IF;
            END $EF$;
            DO $EF$
            BEGIN
                IF NOT EXISTS(SELECT 1 FROM pg_namespace WHERE nspname = 'config') THEN
                    CREATE SCHEMA config;
                END IF;
            END $EF$;
            DO $EF$
            BEGIN
                IF NOT EXISTS(SELECT 1 FROM pg_namespace WHERE nspname = 'jobs') THEN
                    CREATE SCHEMA jobs;
                END IF;
            END $EF$;
            DO $EF$
            BEGIN
                IF NOT EXISTS(SELECT 1 FROM pg_namespace WHERE nspname = 'features') THEN
                    CREATE SCHEMA features;
                END IF;
            END $EF$;
            DO $EF$
            BEGIN
                IF NOT EXISTS(SELECT 1 FROM pg_namespace WHERE nspname = 'files') THEN
                    CREATE SCHEMA files;
                END IF;
            END $EF$;
            DO $EF$
            BEGIN
                IF NOT EXISTS(SELECT 1 FROM pg_namespace WHERE nspname = 'auth') THEN
                    CREATE SCHEMA auth;
                END IF;
            END $EF$;
            DO $EF$
            BEGIN
                IF NOT EXISTS(SELECT 1 FROM pg_namespace WHERE nspname = 'notifications') THEN
                    CREATE SCHEMA notifications;
                END IF;
            END $EF$;
            DO $EF$
            BEGIN
                IF NOT EXISTS(SELECT 1 FROM pg_namespace WHERE nspname = 'webhooks') THEN
                    CREATE SCHEMA webhooks;
                END IF;
            END $EF$;
            DO $EF$
            BEGIN
                IF NOT EXISTS(SELECT 1 FROM pg_namespace WHERE nspname = 'indexing') THEN
                    CREATE SCHEMA indexing;
                END IF;
            END $EF$;
            DO $EF$
            BEGIN
                IF NOT EXISTS(SELECT 1 FROM pg_namespace WHERE nspname = 'localization') THEN
                    CREATE SCHEMA localization;
                END IF;
            END $EF$;
            DO $EF$
            BEGIN
                IF NOT EXISTS(SELECT 1 FROM pg_namespace WHERE nspname = 'messaging') THEN
                    CREATE SCHEMA messaging;
                END IF;
            END $EF$;
            DO $EF$
            BEGIN
                IF NOT EXISTS(SELECT 1 FROM pg_namespace WHERE nspname = 'outbox') THEN
                    CREATE SCHEMA outbox;
                END IF;
            END $EF$;
            CREATE TABLE reporting.analytics_events (
                event_uid uuid NOT NULL,
                created_at_utc timestamp with time zone NOT NULL,
                event_timestamp_utc timestamp with time zone NOT NULL,
                event_type character varying(200) NOT NULL,
                payload_json jsonb,
                product_area character varying(100),
                tenant_uid uuid,
                CONSTRAINT "PK_analytics_events" PRIMARY KEY (event_uid)
            );
            CREATE TABLE reporting.analytics_metrics (
                metric_uid uuid NOT NULL,
                created_at_utc timestamp with time zone NOT NULL,
                dimensions_json jsonb,
                metric_key character varying(200) NOT NULL,
                product_area character varying(100),
                tenant_uid uuid,
                timestamp_utc timestamp with time zone NOT NULL,
                value double precision NOT NULL,
                CONSTRAINT "PK_analytics_metrics" PRIMARY KEY (metric_uid)
            );
            CREATE TABLE apigateway.api_keys (
                api_key_uid uuid NOT NULL,
                created_at_utc timestamp with time zone NOT NULL,
                expires_at_utc timestamp with time zone,
                hashed_key character varying(500) NOT NULL,
                key_name character varying(200),
                key_type character varying(100) NOT NULL,
                last_used_at_utc timestamp with time zone,
                product_area character varying(100),
                revoked_at_utc timestamp with time zone,
                scopes_json character varying(500),
                status character varying(50) NOT NULL,
                tenant_uid uuid,
                user_uid uuid,
                CONSTRAINT "PK_api_keys" PRIMARY KEY (api_key_uid)
            );
            CREATE TABLE versioning.api_versions (
                version_uid uuid NOT NULL,
                changelog_url character varying(500),
                created_at_utc timestamp with time zone NOT NULL,
                deprecation_date timestamp with time zone,
                release_date timestamp with time zone,
                status character varying(50) NOT NULL,
                sunset_date timestamp with time zone,
                version_key character varying(50) NOT NULL,
                CONSTRAINT "PK_api_versions" PRIMARY KEY (version_uid)
            );
            CREATE TABLE audit.audit_logs (
                audit_uid uuid NOT NULL,
                action_type character varying(100) NOT NULL,
                after_json jsonb,
                before_json jsonb,
                created_at_utc timestamp with time zone NOT NULL,
                entity_type character varying(100),
                entity_uid character varying(100),
                product_area character varying(100),
                tenant_uid uuid,
                user_uid character varying(100),
                CONSTRAINT "PK_audit_logs" PRIMARY KEY (audit_uid)
            );
            CREATE TABLE automation.automation_audit_logs (
                audit_uid uuid NOT NULL,
                details_json jsonb,
                error_message character varying(2000),
                event_uid uuid,
                job_uid uuid,
                message character varying(500),
                occurred_at_utc timestamp with time zone NOT NULL,
                outcome character varying(50) NOT NULL,
                product_area character varying(100),
                rule_uid uuid,
                tenant_uid uuid NOT NULL,
                CONSTRAINT "PK_automation_audit_logs" PRIMARY KEY (audit_uid)
            );
            CREATE TABLE automation.automation_events (
                event_uid uuid NOT NULL,
                event_type character varying(100) NOT NULL,
                occurred_at_utc timestamp with time zone NOT NULL,
                payload_json jsonb,
                product_area character varying(100) NOT NULL,
                tenant_uid uuid NOT NULL,
                CONSTRAINT "PK_automation_events" PRIMARY KEY (event_uid)
            );
            CREATE TABLE automation.automation_rules (
                rule_uid uuid NOT NULL,
                actions_json jsonb,
                conditions_json jsonb,
                created_at_utc timestamp with time zone NOT NULL,
                description character varying(500),
                enabled boolean NOT NULL,
                event_type character varying(100) NOT NULL,
                name character varying(200) NOT NULL,
                product_area character varying(100) NOT NULL,
                tenant_uid uuid NOT NULL,
                updated_at_utc timestamp with time zone,
                CONSTRAINT "PK_automation_rules" PRIMARY KEY (rule_uid)
            );
            CREATE TABLE automation.automation_scheduled_jobs (
                job_uid uuid NOT NULL,
                actions_json jsonb,
                created_at_utc timestamp with time zone NOT NULL,
                enabled boolean NOT NULL,
                event_uid uuid,
                last_attempt_at_utc timestamp with time zone,
                last_run_at_utc timestamp with time zone,
                name character varying(200) NOT NULL,
                next_run_at_utc timestamp with time zone,
                product_area character varying(100) NOT NULL,
                retry_count integer NOT NULL,
                rule_uid uuid,
                schedule_config_json jsonb,
                schedule_type character varying(100),
                status character varying(50) NOT NULL,
                tenant_uid uuid NOT NULL,
                updated_at_utc timestamp with time zone,
                CONSTRAINT "PK_automation_scheduled_jobs" PRIMARY KEY (job_uid)
            );
            CREATE TABLE platform.billing_checkout_sessions (
                billing_checkout_session_uid uuid NOT NULL,
                cancel_url character varying(1024) NOT NULL,
                created_at_utc timestamp with time zone NOT NULL,
                email character varying(320) NOT NULL,
                plan_code character varying(64) NOT NULL,
                product_area character varying(64) NOT NULL,
                provider character varying(32) NOT NULL,
                session_id character varying(128) NOT NULL,
                status character varying(64) NOT NULL,
                success_url character varying(1024) NOT NULL,
                tenant_uid character varying(256) NOT NULL,
                updated_at_utc timestamp with time zone NOT NULL,
                CONSTRAINT "PK_billing_checkout_sessions" PRIMARY KEY (billing_checkout_session_uid)
            );
            CREATE TABLE platform.billing_processed_webhook_events (
                billing_processed_webhook_event_uid uuid NOT NULL,
                event_id character varying(128) NOT NULL,
                event_type character varying(128) NOT NULL,
                payload_hash character varying(128),
                processed_at_utc timestamp with time zone NOT NULL,
                provider character varying(32) NOT NULL,
                tenant_uid character varying(256),
                CONSTRAINT "PK_billing_processed_webhook_events" PRIMARY KEY (billing_processed_webhook_event_uid)
            );
            CREATE TABLE platform.billing_subscription_states (
                billing_subscription_state_uid uuid NOT NULL,
                created_at_utc timestamp with time zone NOT NULL,
                entitlement_state character varying(64) NOT NULL,
                last_event_type character varying(128) NOT NULL,
                plan_code character varying(64) NOT NULL,
                product_area character varying(64) NOT NULL,
                provider character varying(32) NOT NULL,
                status character varying(64) NOT NULL,
                subscription_id character varying(128),
                tenant_uid character varying(256) NOT NULL,
                updated_at_utc timestamp with time zone NOT NULL,
                CONSTRAINT "PK_billing_subscription_states" PRIMARY KEY (billing_subscription_state_uid)
            );
            CREATE TABLE terminology.canonical_terms (
                canonical_term_uid uuid NOT NULL,
                canonical_key character varying(100) NOT NULL,
                created_at_utc timestamp with time zone NOT NULL,
                default_abbreviation character varying(50),
                default_plural_label character varying(200) NOT NULL,
                default_singular_label character varying(200) NOT NULL,
                default_synonyms_json jsonb,
                product_area character varying(100),
                CONSTRAINT "PK_canonical_terms" PRIMARY KEY (canonical_term_uid)
            );
            CREATE TABLE versioning.client_version_pins (
                pin_uid uuid NOT NULL,
                client_id character varying(200) NOT NULL,
                pinned_at_utc timestamp with time zone NOT NULL,
                version_key character varying(50) NOT NULL,
                CONSTRAINT "PK_client_version_pins" PRIMARY KEY (pin_uid)
            );
            CREATE TABLE config.configuration_entries (
                config_uid uuid NOT NULL,
                created_at_utc timestamp with time zone NOT NULL,
                key character varying(200) NOT NULL,
                scope_type character varying(50) NOT NULL,
                tenant_uid uuid,
                updated_at_utc timestamp with time zone,
                value_json character varying(8000),
                CONSTRAINT "PK_configuration_entries" PRIMARY KEY (config_uid)
            );
            CREATE TABLE identity.consumer_identity_links (
                consumer_identity_link_uid uuid NOT NULL DEFAULT (uuidv7()),
                created_at_utc timestamp with time zone NOT NULL,
                legacy_consumer_id integer NOT NULL,
                legacy_email_address character varying(200),
                legacy_tenant_id integer NOT NULL,
                legacy_username character varying(200),
                migration_state character varying(64) NOT NULL,
                primary_provider character varying(64),
                principal_uid uuid NOT NULL,
                tenant_uid uuid NOT NULL,
                updated_at_utc timestamp with time zone NOT NULL,
                CONSTRAINT "PK_consumer_identity_links" PRIMARY KEY (consumer_identity_link_uid)
            );
            CREATE TABLE platform.contact_intake_queue (
                contact_intake_uid uuid NOT NULL,
                attempt_count integer NOT NULL,
                created_at_utc timestamp with time zone NOT NULL,
                message text NOT NULL,
                notes text NOT NULL,
                processed_at_utc timestamp with time zone,
                product_area_code character varying(64) NOT NULL,
                sender_email character varying(320) NOT NULL,
                sender_name character varying(200) NOT NULL,
                source_host character varying(256),
                status character varying(64) NOT NULL,
                subject character varying(300) NOT NULL,
                updated_at_utc timestamp with time zone NOT NULL,
                CONSTRAINT "PK_contact_intake_queue" PRIMARY KEY (contact_intake_uid)
            );
            CREATE TABLE identity.core_permissions (
                permission_key character varying(100) NOT NULL,
                created_at_utc timestamp with time zone NOT NULL,
                description character varying(500),
                CONSTRAINT "PK_core_permissions" PRIMARY KEY (permission_key)
            );
            CREATE TABLE identity.core_roles (
                role_key character varying(100) NOT NULL,
                created_at_utc timestamp with time zone NOT NULL,
                description character varying(500),
                permissions_json jsonb,
                CONSTRAINT "PK_core_roles" PRIMARY KEY (role_key)
            );
            CREATE TABLE jobs.dead_letter_jobs (
                dead_letter_uid uuid NOT NULL,
                created_at_utc timestamp with time zone NOT NULL,
                error_message character varying(2000),
                error_stack text,
                failed_at_utc timestamp with time zone NOT NULL,
                job_type character varying(200) NOT NULL,
                job_uid uuid NOT NULL,
                payload_json jsonb,
                product_area character varying(100),
                tenant_uid uuid,
                CONSTRAINT "PK_dead_letter_jobs" PRIMARY KEY (dead_letter_uid)
            );
            CREATE TABLE identity.events (
                event_uid uuid NOT NULL,
                created_at_utc timestamp with time zone NOT NULL,
                event_payload jsonb NOT NULL,
                event_type character varying(128) NOT NULL,
                product_code character varying(64) NOT NULL,
                tenant_uid uuid NOT NULL,
                user_uid uuid,
                CONSTRAINT "PK_events" PRIMARY KEY (event_uid)
            );
            CREATE TABLE features.experiment_assignments (
                assignment_uid uuid NOT NULL,
                assigned_at_utc timestamp with time zone NOT NULL,
                experiment_uid uuid NOT NULL,
                product_area character varying(100),
                tenant_uid uuid,
                user_uid character varying(100) NOT NULL,
                variant_key character varying(100) NOT NULL,
                CONSTRAINT "PK_experiment_assignments" PRIMARY KEY (assignment_uid)
            );
            CREATE TABLE features.experiments (
                experiment_uid uuid NOT NULL,
                created_at_utc timestamp with time zone NOT NULL,
                key character varying(200) NOT NULL,
                product_area character varying(100),
                status character varying(50) NOT NULL,
                targeting_rules_json jsonb,
                updated_at_utc timestamp with time zone NOT NULL,
                variants_json jsonb,
                CONSTRAINT "PK_experiments" PRIMARY KEY (experiment_uid)
            );
            CREATE TABLE identity.external_password_reset_tokens (
                token_uid uuid NOT NULL DEFAULT (uuidv7()),
                created_at_utc timestamp with time zone NOT NULL,
                delivery_address character varying(320) NOT NULL,
                expires_at_utc timestamp with time zone NOT NULL,
                failed_attempt_count integer NOT NULL DEFAULT 0,
                last_failed_attempt_at_utc timestamp with time zone,
                locked_until_utc timestamp with time zone,
                pending_provider_display_name character varying(200),
                pending_provider_email character varying(320),
                pending_provider_key character varying(64),
                pending_provider_user_id character varying(320),
                product_code character varying(64) NOT NULL,
                purpose character varying(64) NOT NULL,
                tenant_uid uuid NOT NULL,
                token_hash character varying(128) NOT NULL,
                used_at_utc timestamp with time zone,
                user_uid uuid NOT NULL,
                CONSTRAINT "PK_external_password_reset_tokens" PRIMARY KEY (token_uid)
            );
            CREATE TABLE identity.external_profiles (
                external_profile_uid uuid NOT NULL,
                created_at_utc timestamp with time zone NOT NULL,
                product_code character varying(100) NOT NULL,
                profile_payload jsonb NOT NULL,
                tenant_uid uuid NOT NULL,
                updated_at_utc timestamp with time zone NOT NULL,
                user_uid uuid NOT NULL,
                CONSTRAINT "PK_external_profiles" PRIMARY KEY (external_profile_uid)
            );
            CREATE TABLE features.feature_exposures (
                exposure_uid uuid NOT NULL,
                flag_or_experiment_key character varying(200) NOT NULL,
                metadata_json jsonb,
                product_area character varying(100),
                tenant_uid uuid,
                timestamp_utc timestamp with time zone NOT NULL,
                user_uid character varying(100),
                variant_or_value character varying(500),
                CONSTRAINT "PK_feature_exposures" PRIMARY KEY (exposure_uid)
            );
            CREATE TABLE features.feature_flag_overrides (
                override_uid uuid NOT NULL,
                created_at_utc timestamp with time zone NOT NULL,
                flag_uid uuid NOT NULL,
                product_area character varying(100),
                tenant_uid uuid,
                user_uid character varying(100),
                value_json jsonb,
                CONSTRAINT "PK_feature_flag_overrides" PRIMARY KEY (override_uid)
            );
            CREATE TABLE features.feature_flags (
                flag_uid uuid NOT NULL,
                created_at_utc timestamp with time zone NOT NULL,
                default_value_json jsonb,
                description character varying(500),
                key character varying(200) NOT NULL,
                kill_switch boolean NOT NULL,
                type character varying(50) NOT NULL,
                updated_at_utc timestamp with time zone NOT NULL,
                CONSTRAINT "PK_feature_flags" PRIMARY KEY (flag_uid)
            );
            CREATE TABLE files.file_variants (
                variant_uid uuid NOT NULL,
                content_type character varying(200) NOT NULL,
                created_at_utc timestamp with time zone NOT NULL,
                file_uid uuid NOT NULL,
                height integer,
                size_bytes bigint NOT NULL,
                storage_path character varying(2000) NOT NULL,
                variant_key character varying(50) NOT NULL,
                variant_type character varying(20) NOT NULL,
                width integer,
                CONSTRAINT "PK_file_variants" PRIMARY KEY (variant_uid)
            );
            CREATE TABLE files.files (
                file_uid uuid NOT NULL,
                checksum_sha256 character varying(64),
                content_type character varying(200) NOT NULL,
                created_at_utc timestamp with time zone NOT NULL,
                metadata_json jsonb,
                original_filename character varying(500) NOT NULL,
                product_area character varying(100),
                size_bytes bigint NOT NULL,
                storage_path character varying(2000) NOT NULL,
                storage_provider character varying(50) NOT NULL,
                tenant_uid uuid,
                CONSTRAINT "PK_files" PRIMARY KEY (file_uid)
            );
            CREATE TABLE notifications.in_app_notifications (
                in_app_notification_uid uuid NOT NULL,
                body character varying(2000),
                created_at_utc timestamp with time zone NOT NULL,
                is_read boolean NOT NULL,
                notification_uid uuid NOT NULL,
                product_area character varying(100),
                tenant_uid uuid,
                title character varying(500),
                user_uid character varying(100) NOT NULL,
                CONSTRAINT "PK_in_app_notifications" PRIMARY KEY (in_app_notification_uid)
            );
            CREATE TABLE webhooks.inbound_webhook_events (
                event_uid uuid NOT NULL,
                event_type character varying(100) NOT NULL,
                payload_json jsonb,
                product_area character varying(100),
                provider character varying(100) NOT NULL,
                received_at_utc timestamp with time zone NOT NULL,
                tenant_uid uuid,
                CONSTRAINT "PK_inbound_webhook_events" PRIMARY KEY (event_uid)
            );
            CREATE TABLE indexing.indexing_jobs (
                job_uid uuid NOT NULL,
                created_at_utc timestamp with time zone NOT NULL,
                document_uid character varying(100) NOT NULL,
                index_name character varying(200) NOT NULL,
                last_attempt_at_utc timestamp with time zone,
                operation character varying(20) NOT NULL,
                payload_json jsonb,
                product_area character varying(100),
                retry_count integer NOT NULL,
                status character varying(50) NOT NULL,
                tenant_uid uuid,
                CONSTRAINT "PK_indexing_jobs" PRIMARY KEY (job_uid)
            );
            CREATE TABLE jobs.jobs (
                job_uid uuid NOT NULL,
                created_at_utc timestamp with time zone NOT NULL,
                dedupe_key character varying(200),
                dedupe_window_seconds integer,
                job_type character varying(200) NOT NULL,
                locked_at_utc timestamp with time zone,
                locked_by_worker_id character varying(500),
                max_retries integer NOT NULL,
                next_attempt_at_utc timestamp with time zone,
                payload_json jsonb,
                priority character varying(20) NOT NULL,
                product_area character varying(100),
                retry_count integer NOT NULL,
                status character varying(50) NOT NULL,
                tenant_uid uuid,
                updated_at_utc timestamp with time zone NOT NULL,
                CONSTRAINT "PK_jobs" PRIMARY KEY (job_uid)
            );
            CREATE TABLE identity.legacy_user_links (
                legacy_user_link_uid uuid NOT NULL DEFAULT (uuidv7()),
                created_at_utc timestamp with time zone NOT NULL,
                legacy_email_address character varying(200),
                legacy_tenant_id integer NOT NULL,
                legacy_user_id character varying(128) NOT NULL,
                legacy_user_kind character varying(64) NOT NULL,
                legacy_username character varying(200),
                migration_state character varying(64) NOT NULL,
                primary_provider character varying(64),
                principal_uid uuid NOT NULL,
                source_product_area character varying(64) NOT NULL,
                tenant_uid uuid NOT NULL,
                updated_at_utc timestamp with time zone NOT NULL,
                CONSTRAINT "PK_legacy_user_links" PRIMARY KEY (legacy_user_link_uid)
            );
            CREATE TABLE localization.localization_resources (
                resource_uid uuid NOT NULL,
                created_at_utc timestamp with time zone NOT NULL,
                key character varying(500) NOT NULL,
                language_code character varying(20) NOT NULL,
                product_area character varying(100),
                updated_at_utc timestamp with time zone NOT NULL,
                value text NOT NULL,
                CONSTRAINT "PK_localization_resources" PRIMARY KEY (resource_uid)
            );
            CREATE TABLE messaging.message_templates (
                template_uid uuid NOT NULL,
                body_html_template character varying(20000),
                body_text_template character varying(10000),
                created_at_utc timestamp with time zone NOT NULL,
                key character varying(200) NOT NULL,
                name character varying(200) NOT NULL,
                product_area character varying(100),
                subject_template character varying(2000),
                tenant_uid uuid,
                updated_at_utc timestamp with time zone,
                CONSTRAINT "PK_message_templates" PRIMARY KEY (template_uid)
            );
            CREATE TABLE messaging.messages (
                message_uid uuid NOT NULL,
                body_html character varying(20000),
                body_text character varying(10000),
                channel character varying(50) NOT NULL,
                created_at_utc timestamp with time zone NOT NULL,
                from_address character varying(500),
                metadata_json jsonb,
                product_area character varying(100),
                subject character varying(500),
                template_key character varying(200),
                template_variables_json jsonb,
                tenant_uid uuid,
                to_address character varying(500) NOT NULL,
                CONSTRAINT "PK_messages" PRIMARY KEY (message_uid)
            );
            CREATE TABLE notifications.notification_categories (
                category_uid uuid NOT NULL,
                category_key character varying(200) NOT NULL,
                created_at_utc timestamp with time zone NOT NULL,
                default_channels_json jsonb,
                default_template_key character varying(200),
                max_notifications_in_window integer,
                product_area character varying(100),
                required boolean NOT NULL,
                throttling_window_seconds integer,
                CONSTRAINT "PK_notification_categories" PRIMARY KEY (category_uid)
            );
            CREATE TABLE notifications.notification_deliveries (
                delivery_uid uuid NOT NULL,
                attempt_count integer NOT NULL,
                channel character varying(20) NOT NULL,
                created_at_utc timestamp with time zone NOT NULL,
                last_attempt_at_utc timestamp with time zone,
                metadata_json jsonb,
                notification_uid uuid NOT NULL,
                status character varying(50) NOT NULL,
                CONSTRAINT "PK_notification_deliveries" PRIMARY KEY (delivery_uid)
            );
            CREATE TABLE notifications.notification_preferences (
                preferences_uid uuid NOT NULL,
                category_preferences_json jsonb,
                channel_preferences_json jsonb,
                device_tokens_json jsonb,
                product_area character varying(100),
                quiet_hours_json jsonb,
                tenant_uid uuid,
                updated_at_utc timestamp with time zone NOT NULL,
                user_uid character varying(100) NOT NULL,
                CONSTRAINT "PK_notification_preferences" PRIMARY KEY (preferences_uid)
            );
            CREATE TABLE notifications.notification_schedules (
                schedule_uid uuid NOT NULL,
                created_at_utc timestamp with time zone NOT NULL,
                execute_at_utc timestamp with time zone NOT NULL,
                notification_uid uuid NOT NULL,
                status character varying(50) NOT NULL,
                CONSTRAINT "PK_notification_schedules" PRIMARY KEY (schedule_uid)
            );
            CREATE TABLE notifications.notification_templates (
                template_uid uuid NOT NULL,
                body_template character varying(4000),
                category_key character varying(200) NOT NULL,
                channel character varying(20) NOT NULL,
                created_at_utc timestamp with time zone NOT NULL,
                metadata_json jsonb,
                product_area character varying(100),
                tenant_uid uuid,
                title_template character varying(500),
                updated_at_utc timestamp with time zone NOT NULL,
                CONSTRAINT "PK_notification_templates" PRIMARY KEY (template_uid)
            );
            CREATE TABLE notifications.notifications (
                notification_uid uuid NOT NULL,
                category_key character varying(200) NOT NULL,
                channel_preferences_json jsonb,
                created_at_utc timestamp with time zone NOT NULL,
                payload_json jsonb,
                product_area character varying(100),
                tenant_uid uuid,
                user_uid character varying(100) NOT NULL,
                CONSTRAINT "PK_notifications" PRIMARY KEY (notification_uid)
            );
            CREATE TABLE outbox.outbox_records (
                outbox_uid uuid NOT NULL,
                channel character varying(50) NOT NULL,
                created_at_utc timestamp with time zone NOT NULL,
                last_attempt_at_utc timestamp with time zone,
                operation_type character varying(100) NOT NULL,
                payload_json jsonb NOT NULL,
                product_area character varying(100),
                retry_count integer NOT NULL,
                status character varying(50) NOT NULL,
                tenant_uid uuid,
                CONSTRAINT "PK_outbox_records" PRIMARY KEY (outbox_uid)
            );
            CREATE TABLE notifications.push_registrations (
                push_registration_uid uuid NOT NULL,
                app_identifier character varying(200) NOT NULL,
                last_seen_at_utc timestamp with time zone,
                platform character varying(50) NOT NULL,
                product_code character varying(100),
                registered_at_utc timestamp with time zone NOT NULL,
                tenant_uid uuid NOT NULL,
                token character varying(4000) NOT NULL,
                user_uid uuid NOT NULL,
                CONSTRAINT "PK_push_registrations" PRIMARY KEY (push_registration_uid)
            );
            CREATE TABLE jobs.recurring_jobs (
                recurring_uid uuid NOT NULL,
                created_at_utc timestamp with time zone NOT NULL,
                cron_expression character varying(100) NOT NULL,
                is_enabled boolean NOT NULL,
                job_type character varying(200) NOT NULL,
                last_run_at_utc timestamp with time zone,
                payload_json jsonb,
                product_area character varying(100),
                tenant_uid uuid,
                updated_at_utc timestamp with time zone NOT NULL,
                CONSTRAINT "PK_recurring_jobs" PRIMARY KEY (recurring_uid)
            );
            CREATE TABLE reporting.report_definitions (
                report_uid uuid NOT NULL,
                created_at_utc timestamp with time zone NOT NULL,
                description character varying(2000),
                key character varying(200) NOT NULL,
                parameters_json jsonb,
                product_area character varying(100),
                query_definition_json jsonb,
                schedule_json jsonb,
                title character varying(500) NOT NULL,
                updated_at_utc timestamp with time zone NOT NULL,
                CONSTRAINT "PK_report_definitions" PRIMARY KEY (report_uid)
            );
            CREATE TABLE reporting.report_instances (
                instance_uid uuid NOT NULL,
                created_at_utc timestamp with time zone NOT NULL,
                parameters_json jsonb,
                product_area character varying(100),
                report_uid uuid NOT NULL,
                status character varying(50) NOT NULL,
                tenant_uid uuid,
                CONSTRAINT "PK_report_instances" PRIMARY KEY (instance_uid)
            );
            CREATE TABLE auth.roles (
                role_uid uuid NOT NULL,
                description character varying(400),
                display_name character varying(200) NOT NULL,
                is_system_role boolean NOT NULL,
                role_code character varying(120) NOT NULL,
                CONSTRAINT "PK_roles" PRIMARY KEY (role_uid)
            );
            CREATE TABLE config.secret_entries (
                secret_uid uuid NOT NULL,
                created_at_utc timestamp with time zone NOT NULL,
                encrypted_value character varying(8000) NOT NULL,
                key character varying(200) NOT NULL,
                scope_type character varying(50) NOT NULL,
                tenant_uid uuid,
                updated_at_utc timestamp with time zone,
                CONSTRAINT "PK_secret_entries" PRIMARY KEY (secret_uid)
            );
            CREATE TABLE identity.sessions (
                session_uid uuid NOT NULL,
                created_at_utc timestamp with time zone NOT NULL,
                device_info text,
                expires_at_utc timestamp with time zone NOT NULL,
                product_code character varying(64) NOT NULL,
                tenant_uid uuid NOT NULL,
                user_uid uuid NOT NULL,
                CONSTRAINT "PK_sessions" PRIMARY KEY (session_uid)
            );
            CREATE TABLE localization.tenant_localization_overrides (
                override_uid uuid NOT NULL,
                created_at_utc timestamp with time zone NOT NULL,
                key character varying(500) NOT NULL,
                language_code character varying(20) NOT NULL,
                product_area character varying(100),
                tenant_uid uuid,
                updated_at_utc timestamp with time zone NOT NULL,
                value text NOT NULL,
                CONSTRAINT "PK_tenant_localization_overrides" PRIMARY KEY (override_uid)
            );
            CREATE TABLE terminology.tenant_terminology (
                terminology_uid uuid NOT NULL,
                abbreviation character varying(50),
                api_aliases_json jsonb,
                canonical_key character varying(100) NOT NULL,
                created_at_utc timestamp with time zone NOT NULL,
                plural_label character varying(200) NOT NULL,
                product_area character varying(100),
                singular_label character varying(200) NOT NULL,
                synonyms_json jsonb,
                tenant_uid uuid,
                updated_at_utc timestamp with time zone NOT NULL,
                CONSTRAINT "PK_tenant_terminology" PRIMARY KEY (terminology_uid)
            );
            CREATE TABLE versioning.tenant_version_pins (
                pin_uid uuid NOT NULL,
                pinned_at_utc timestamp with time zone NOT NULL,
                product_area character varying(100),
                tenant_uid uuid,
                version_key character varying(50) NOT NULL,
                CONSTRAINT "PK_tenant_version_pins" PRIMARY KEY (pin_uid)
            );
            CREATE TABLE identity.user_auth_providers (
                user_auth_provider_uid uuid NOT NULL DEFAULT (uuidv7()),
                created_at_utc timestamp with time zone NOT NULL,
                provider_email character varying(512),
                provider_name character varying(64) NOT NULL,
                provider_payload jsonb,
                provider_user_id character varying(512) NOT NULL,
                updated_at_utc timestamp with time zone NOT NULL,
                user_uid uuid NOT NULL,
                CONSTRAINT "PK_user_auth_providers" PRIMARY KEY (user_auth_provider_uid)
            );
            CREATE TABLE webhooks.webhook_configs (
                webhook_config_uid uuid NOT NULL,
                created_at_utc timestamp with time zone NOT NULL,
                enabled boolean NOT NULL,
                endpoint_url character varying(2000) NOT NULL,
                key character varying(200) NOT NULL,
                product_area character varying(100),
                secret character varying(500),
                tenant_uid uuid NOT NULL,
                updated_at_utc timestamp with time zone,
                CONSTRAINT "PK_webhook_configs" PRIMARY KEY (webhook_config_uid)
            );
            CREATE TABLE apigateway.scoped_api_key_rules (
                scope_uid uuid NOT NULL,
                api_key_uid uuid NOT NULL,
                allowed_methods_json character varying(2000),
                allowed_path_patterns_json character varying(4000),
                created_at_utc timestamp with time zone NOT NULL,
                tenant_uid uuid,
                updated_at_utc timestamp with time zone NOT NULL,
                CONSTRAINT "PK_scoped_api_key_rules" PRIMARY KEY (scope_uid),
                CONSTRAINT f_k_scoped_api_key_rules_api_keys_api_key_temp_id FOREIGN KEY (api_key_uid) REFERENCES apigateway.api_keys (api_key_uid) ON DELETE CASCADE
            );
            CREATE TABLE platform.notification_outbox (
                notification_outbox_uid uuid NOT NULL DEFAULT (uuidv7()),
                tenant_uid uuid NOT NULL,
                attempt_count integer NOT NULL,
                channel character varying(32) NOT NULL,
                completed_at_utc timestamp with time zone,
                created_at_utc timestamp with time zone NOT NULL,
                execute_at_utc timestamp with time zone NOT NULL,
                failure_reason text NOT NULL,
                last_attempt_at_utc timestamp with time zone,
                legacy_product_row_id bigint,
                notification_batch_uid uuid,
                notification_kind character varying(128),
                payload_json jsonb NOT NULL,
                product_area character varying(64) NOT NULL,
                provider_message_id character varying(256) NOT NULL,
                source_system character varying(64),
                started_at_utc timestamp with time zone,
                status character varying(32) NOT NULL,
                CONSTRAINT "PK_notification_outbox" PRIMARY KEY (notification_outbox_uid),
                CONSTRAINT f_k_platform_notification_outbox__tenants_tenant_temp_id1 FOREIGN KEY (tenant_uid) REFERENCES tenancy.tenants (tenant_id) ON DELETE RESTRICT
            );
            CREATE TABLE auth.grants (
                grant_uid uuid NOT NULL DEFAULT (uuidv7()),
                role_uid uuid NOT NULL,
                tenant_uid uuid,
                user_uid uuid NOT NULL,
                attributes_json jsonb,
                created_at_utc timestamp with time zone NOT NULL,
                effective_from_utc timestamp with time zone NOT NULL,
                effective_to_utc timestamp with time zone,
                CONSTRAINT "PK_grants" PRIMARY KEY (grant_uid),
                CONSTRAINT f_k_grants__identity_users_identity_user_temp_id FOREIGN KEY (user_uid) REFERENCES identity.users (user_uid) ON DELETE CASCADE,
                CONSTRAINT f_k_grants__roles_role_temp_id FOREIGN KEY (role_uid) REFERENCES auth.roles (role_uid) ON DELETE CASCADE,
                CONSTRAINT f_k_grants__tenants_tenant_temp_id FOREIGN KEY (tenant_uid) REFERENCES tenancy.tenants (tenant_id) ON DELETE SET NULL
            );
            CREATE INDEX "IX_analytics_events_event_timestamp_utc" ON reporting.analytics_events (event_timestamp_utc);
            CREATE INDEX "IX_analytics_events_tenant_uid_product_area_event_type" ON reporting.analytics_events (tenant_uid, product_area, event_type);
            CREATE INDEX "IX_analytics_metrics_tenant_uid_product_area_metric_key" ON reporting.analytics_metrics (tenant_uid, product_area, metric_key);
            CREATE INDEX "IX_analytics_metrics_timestamp_utc" ON reporting.analytics_metrics (timestamp_utc);
            CREATE INDEX "IX_api_keys_hashed_key" ON apigateway.api_keys (hashed_key);
            CREATE INDEX "IX_api_keys_tenant_uid" ON apigateway.api_keys (tenant_uid);
            CREATE INDEX "IX_api_keys_tenant_uid_product_area_key_type_key_name" ON apigateway.api_keys (tenant_uid, product_area, key_type, key_name);
            CREATE INDEX "IX_api_versions_status" ON versioning.api_versions (status);
            CREATE UNIQUE INDEX "IX_api_versions_version_key" ON versioning.api_versions (version_key);
            CREATE INDEX "IX_audit_logs_entity_type_entity_uid" ON audit.audit_logs (entity_type, entity_uid);
            CREATE INDEX "IX_audit_logs_tenant_uid_product_area_created_at_utc" ON audit.audit_logs (tenant_uid, product_area, created_at_utc);
            CREATE INDEX "IX_automation_audit_logs_outcome" ON automation.automation_audit_logs (outcome);
            CREATE INDEX "IX_automation_audit_logs_rule_uid_event_uid_job_uid" ON automation.automation_audit_logs (rule_uid, event_uid, job_uid);
            CREATE INDEX "IX_automation_audit_logs_tenant_uid_product_area_occurred_at_u~" ON automation.automation_audit_logs (tenant_uid, product_area, occurred_at_utc);
            CREATE INDEX "IX_automation_events_occurred_at_utc" ON automation.automation_events (occurred_at_utc);
            CREATE INDEX "IX_automation_events_tenant_uid_product_area_event_type" ON automation.automation_events (tenant_uid, product_area, event_type);
            CREATE INDEX "IX_automation_rules_enabled" ON automation.automation_rules (enabled);
            CREATE INDEX "IX_automation_rules_tenant_uid_product_area_event_type" ON automation.automation_rules (tenant_uid, product_area, event_type);
            CREATE INDEX "IX_automation_scheduled_jobs_enabled_status_next_run_at_utc" ON automation.automation_scheduled_jobs (enabled, status, next_run_at_utc);
            CREATE INDEX "IX_automation_scheduled_jobs_tenant_uid_product_area" ON automation.automation_scheduled_jobs (tenant_uid, product_area);
            CREATE UNIQUE INDEX "IX_billing_checkout_sessions_session_id" ON platform.billing_checkout_sessions (session_id);
            CREATE INDEX "IX_billing_checkout_sessions_tenant_uid_created_at_utc" ON platform.billing_checkout_sessions (tenant_uid, created_at_utc);
            CREATE UNIQUE INDEX "IX_billing_processed_webhook_events_provider_event_id" ON platform.billing_processed_webhook_events (provider, event_id);
            CREATE INDEX "IX_billing_processed_webhook_events_provider_processed_at_utc" ON platform.billing_processed_webhook_events (provider, processed_at_utc);
            CREATE INDEX "IX_billing_subscription_states_product_area_updated_at_utc" ON platform.billing_subscription_states (product_area, updated_at_utc);
            CREATE UNIQUE INDEX "IX_billing_subscription_states_tenant_uid" ON platform.billing_subscription_states (tenant_uid);
            CREATE UNIQUE INDEX "IX_canonical_terms_product_area_canonical_key" ON terminology.canonical_terms (product_area, canonical_key) NULLS NOT DISTINCT;
            CREATE UNIQUE INDEX "IX_client_version_pins_client_id" ON versioning.client_version_pins (client_id);
            CREATE INDEX "IX_configuration_entries_scope_type_tenant_uid_key" ON config.configuration_entries (scope_type, tenant_uid, key);
            CREATE UNIQUE INDEX "IX_consumer_identity_links_tenant_uid_legacy_consumer_id" ON identity.consumer_identity_links (tenant_uid, legacy_consumer_id);
            CREATE INDEX "IX_consumer_identity_links_tenant_uid_legacy_email_address" ON identity.consumer_identity_links (tenant_uid, legacy_email_address);
            CREATE INDEX "IX_consumer_identity_links_tenant_uid_principal_uid" ON identity.consumer_identity_links (tenant_uid, principal_uid);
            CREATE INDEX "IX_contact_intake_queue_status_created_at_utc" ON platform.contact_intake_queue (status, created_at_utc);
            CREATE INDEX "IX_dead_letter_jobs_failed_at_utc" ON jobs.dead_letter_jobs (failed_at_utc);
            CREATE INDEX "IX_dead_letter_jobs_job_uid" ON jobs.dead_letter_jobs (job_uid);
            CREATE INDEX "IX_dead_letter_jobs_tenant_uid_product_area_job_type" ON jobs.dead_letter_jobs (tenant_uid, product_area, job_type);
            CREATE INDEX "IX_events_event_type" ON identity.events (event_type);
            CREATE INDEX "IX_events_product_code" ON identity.events (product_code);
            CREATE INDEX "IX_events_tenant_uid" ON identity.events (tenant_uid);
            CREATE INDEX "IX_events_user_uid" ON identity.events (user_uid);
            CREATE INDEX "IX_experiment_assignments_experiment_uid" ON features.experiment_assignments (experiment_uid);
            CREATE UNIQUE INDEX "IX_experiment_assignments_experiment_uid_tenant_uid_product_ar~" ON features.experiment_assignments (experiment_uid, tenant_uid, product_area, user_uid) NULLS NOT DISTINCT;
            CREATE UNIQUE INDEX "IX_experiments_key" ON features.experiments (key);
            CREATE INDEX "IX_experiments_product_area_status" ON features.experiments (product_area, status);
            CREATE INDEX "IX_external_password_reset_tokens_tenant_uid_expires_at_utc_us~" ON identity.external_password_reset_tokens (tenant_uid, expires_at_utc, used_at_utc);
            CREATE INDEX "IX_external_password_reset_tokens_tenant_uid_user_uid" ON identity.external_password_reset_tokens (tenant_uid, user_uid);
            CREATE INDEX "IX_external_password_reset_tokens_tenant_uid_user_uid_purpose_~" ON identity.external_password_reset_tokens (tenant_uid, user_uid, purpose, used_at_utc);
            CREATE UNIQUE INDEX "IX_external_password_reset_tokens_token_hash" ON identity.external_password_reset_tokens (token_hash);
            CREATE INDEX "IX_external_profiles_product_code" ON identity.external_profiles (product_code);
            CREATE INDEX "IX_external_profiles_tenant_uid" ON identity.external_profiles (tenant_uid);
            CREATE INDEX "IX_external_profiles_user_uid" ON identity.external_profiles (user_uid);
            CREATE UNIQUE INDEX "IX_external_profiles_user_uid_tenant_uid_product_code" ON identity.external_profiles (user_uid, tenant_uid, product_code);
            CREATE INDEX "IX_feature_exposures_flag_or_experiment_key_timestamp_utc" ON features.feature_exposures (flag_or_experiment_key, timestamp_utc);
            CREATE INDEX "IX_feature_exposures_tenant_uid_product_area_user_uid" ON features.feature_exposures (tenant_uid, product_area, user_uid);
            CREATE INDEX "IX_feature_flag_overrides_flag_uid" ON features.feature_flag_overrides (flag_uid);
            CREATE INDEX "IX_feature_flag_overrides_tenant_uid_product_area_user_uid" ON features.feature_flag_overrides (tenant_uid, product_area, user_uid);
            CREATE UNIQUE INDEX "IX_feature_flags_key" ON features.feature_flags (key);
            CREATE INDEX "IX_feature_flags_kill_switch" ON features.feature_flags (kill_switch);
            CREATE UNIQUE INDEX "IX_file_variants_file_uid_variant_key" ON files.file_variants (file_uid, variant_key);
            CREATE INDEX "IX_file_variants_variant_type" ON files.file_variants (variant_type);
            CREATE INDEX "IX_files_checksum_sha256" ON files.files (checksum_sha256);
            CREATE UNIQUE INDEX "IX_files_storage_path" ON files.files (storage_path);
            CREATE INDEX "IX_files_tenant_uid_product_area_created_at_utc" ON files.files (tenant_uid, product_area, created_at_utc);
            CREATE INDEX "IX_grants_role_uid" ON auth.grants (role_uid);
            CREATE INDEX "IX_grants_tenant_uid" ON auth.grants (tenant_uid);
            CREATE INDEX "IX_grants_user_uid_role_uid_tenant_uid" ON auth.grants (user_uid, role_uid, tenant_uid);
            CREATE INDEX "IX_in_app_notifications_is_read" ON notifications.in_app_notifications (is_read);
            CREATE INDEX "IX_in_app_notifications_user_uid_tenant_uid_product_area_creat~" ON notifications.in_app_notifications (user_uid, tenant_uid, product_area, created_at_utc);
            CREATE INDEX "IX_inbound_webhook_events_provider_event_type" ON webhooks.inbound_webhook_events (provider, event_type);
            CREATE INDEX "IX_inbound_webhook_events_tenant_uid_product_area_received_at_~" ON webhooks.inbound_webhook_events (tenant_uid, product_area, received_at_utc);
            CREATE INDEX "IX_indexing_jobs_created_at_utc" ON indexing.indexing_jobs (created_at_utc);
            CREATE INDEX "IX_indexing_jobs_index_name_status" ON indexing.indexing_jobs (index_name, status);
            CREATE INDEX "IX_indexing_jobs_tenant_uid_product_area" ON indexing.indexing_jobs (tenant_uid, product_area);
            CREATE INDEX "IX_jobs_dedupe_key" ON jobs.jobs (dedupe_key);
            CREATE INDEX "IX_jobs_status_next_attempt_at_utc" ON jobs.jobs (status, next_attempt_at_utc);
            CREATE INDEX "IX_jobs_tenant_uid_product_area_job_type" ON jobs.jobs (tenant_uid, product_area, job_type);
            CREATE INDEX "IX_legacy_user_links_tenant_uid_legacy_email_address" ON identity.legacy_user_links (tenant_uid, legacy_email_address);
            CREATE INDEX "IX_legacy_user_links_tenant_uid_principal_uid" ON identity.legacy_user_links (tenant_uid, principal_uid);
            CREATE UNIQUE INDEX "IX_legacy_user_links_tenant_uid_source_product_area_legacy_use~" ON identity.legacy_user_links (tenant_uid, source_product_area, legacy_user_kind, legacy_user_id);
            CREATE UNIQUE INDEX "IX_localization_resources_product_area_key_language_code" ON localization.localization_resources (product_area, key, language_code) NULLS NOT DISTINCT;
            CREATE UNIQUE INDEX "IX_message_templates_tenant_uid_product_area_key" ON messaging.message_templates (tenant_uid, product_area, key) NULLS NOT DISTINCT;
            CREATE INDEX "IX_messages_channel" ON messaging.messages (channel);
            CREATE INDEX "IX_messages_tenant_uid_product_area_created_at_utc" ON messaging.messages (tenant_uid, product_area, created_at_utc);
            CREATE UNIQUE INDEX "IX_notification_categories_product_area_category_key" ON notifications.notification_categories (product_area, category_key) NULLS NOT DISTINCT;
            CREATE INDEX "IX_notification_deliveries_channel_status" ON notifications.notification_deliveries (channel, status);
            CREATE INDEX "IX_notification_deliveries_notification_uid" ON notifications.notification_deliveries (notification_uid);
            CREATE INDEX "IX_notification_outbox_status_execute_at_utc" ON platform.notification_outbox (status, execute_at_utc);
            CREATE INDEX "IX_notification_outbox_tenant_uid_created_at_utc" ON platform.notification_outbox (tenant_uid, created_at_utc);
            CREATE UNIQUE INDEX "IX_notification_preferences_user_uid_tenant_uid_product_area" ON notifications.notification_preferences (user_uid, tenant_uid, product_area) NULLS NOT DISTINCT;
            CREATE INDEX "IX_notification_schedules_status_execute_at_utc" ON notifications.notification_schedules (status, execute_at_utc);
            CREATE UNIQUE INDEX "IX_notification_templates_tenant_uid_product_area_category_key~" ON notifications.notification_templates (tenant_uid, product_area, category_key, channel) NULLS NOT DISTINCT;
            CREATE INDEX "IX_notifications_category_key_created_at_utc" ON notifications.notifications (category_key, created_at_utc);
            CREATE INDEX "IX_notifications_tenant_uid_product_area_user_uid" ON notifications.notifications (tenant_uid, product_area, user_uid);
            CREATE INDEX "IX_outbox_records_channel_operation_type" ON outbox.outbox_records (channel, operation_type);
            CREATE INDEX "IX_outbox_records_status_created_at_utc" ON outbox.outbox_records (status, created_at_utc);
            CREATE INDEX "IX_outbox_records_tenant_uid_product_area" ON outbox.outbox_records (tenant_uid, product_area);
            CREATE INDEX "IX_push_registrations_app_identifier_platform" ON notifications.push_registrations (app_identifier, platform);
            CREATE INDEX "IX_push_registrations_tenant_uid_user_uid" ON notifications.push_registrations (tenant_uid, user_uid);
            CREATE INDEX "IX_recurring_jobs_is_enabled_last_run_at_utc" ON jobs.recurring_jobs (is_enabled, last_run_at_utc);
            CREATE INDEX "IX_recurring_jobs_tenant_uid_product_area" ON jobs.recurring_jobs (tenant_uid, product_area);
            CREATE UNIQUE INDEX "IX_report_definitions_product_area_key" ON reporting.report_definitions (product_area, key) NULLS NOT DISTINCT;
            CREATE INDEX "IX_report_instances_created_at_utc" ON reporting.report_instances (created_at_utc);
            CREATE INDEX "IX_report_instances_tenant_uid_product_area_report_uid" ON reporting.report_instances (tenant_uid, product_area, report_uid);
            CREATE UNIQUE INDEX "IX_roles_role_code" ON auth.roles (role_code);
            CREATE INDEX "IX_scoped_api_key_rules_api_key_uid" ON apigateway.scoped_api_key_rules (api_key_uid);
            CREATE INDEX "IX_secret_entries_scope_type_tenant_uid_key" ON config.secret_entries (scope_type, tenant_uid, key);
            CREATE INDEX "IX_sessions_expires_at_utc" ON identity.sessions (expires_at_utc);
            CREATE INDEX "IX_sessions_tenant_uid" ON identity.sessions (tenant_uid);
            CREATE INDEX "IX_sessions_user_uid" ON identity.sessions (user_uid);
            CREATE UNIQUE INDEX "IX_tenant_localization_overrides_tenant_uid_product_area_key_l~" ON localization.tenant_localization_overrides (tenant_uid, product_area, key, language_code) NULLS NOT DISTINCT;
            CREATE UNIQUE INDEX "IX_tenant_terminology_tenant_uid_product_area_canonical_key" ON terminology.tenant_terminology (tenant_uid, product_area, canonical_key) NULLS NOT DISTINCT;
            CREATE UNIQUE INDEX "IX_tenant_version_pins_tenant_uid_product_area" ON versioning.tenant_version_pins (tenant_uid, product_area) NULLS NOT DISTINCT;
            CREATE INDEX "IX_user_auth_providers_provider_name_provider_user_id" ON identity.user_auth_providers (provider_name, provider_user_id);
            CREATE UNIQUE INDEX "IX_user_auth_providers_user_uid_provider_name" ON identity.user_auth_providers (user_uid, provider_name);
            CREATE INDEX "IX_webhook_configs_enabled" ON webhooks.webhook_configs (enabled);
            CREATE UNIQUE INDEX "IX_webhook_configs_tenant_uid_product_area_key" ON webhooks.webhook_configs (tenant_uid, product_area, key) NULLS NOT DISTINCT;
            """);
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Tables are dropped before schemas, because DROP SCHEMA without CASCADE refuses a schema
        // that still holds any object; IF EXISTS only skips schemas already gone. Dependents go
        // before what they reference: grants before auth.roles, and scoped_api_key_rules before
        // apigateway.api_keys, which are dropped last. Dropping grants and notification_outbox
        // removes their foreign keys to tenancy.tenants and identity.users, which stay, as do the
        // identity and tenancy schemas. A listed schema that still holds an object not dropped
        // here makes its statement fail.
        migrationBuilder.Sql(
            """
            DROP TABLE reporting.analytics_events;
            DROP TABLE reporting.analytics_metrics;
            DROP TABLE versioning.api_versions;
            DROP TABLE audit.audit_logs;
            DROP TABLE automation.automation_audit_logs;
            DROP TABLE automation.automation_events;
            DROP TABLE automation.automation_rules;
            DROP TABLE automation.automation_scheduled_jobs;
            DROP TABLE platform.billing_checkout_sessions;
            DROP TABLE platform.billing_processed_webhook_events;
            DROP TABLE platform.billing_subscription_states;
            DROP TABLE terminology.canonical_terms;
            DROP TABLE versioning.client_version_pins;
            DROP TABLE config.configuration_entries;
            DROP TABLE identity.consumer_identity_links;
            DROP TABLE platform.contact_intake_queue;
            DROP TABLE identity.core_permissions;
            DROP TABLE identity.core_roles;
            DROP TABLE jobs.dead_letter_jobs;
            DROP TABLE identity.events;
            DROP TABLE features.experiment_assignments;
            DROP TABLE features.experiments;
            DROP TABLE identity.external_password_reset_tokens;
            DROP TABLE identity.external_profiles;
            DROP TABLE features.feature_exposures;
            DROP TABLE features.feature_flag_overrides;
            DROP TABLE features.feature_flags;
            DROP TABLE files.file_variants;
            DROP TABLE files.files;
            DROP TABLE auth.grants;
            DROP TABLE notifications.in_app_notifications;
            DROP TABLE webhooks.inbound_webhook_events;
            DROP TABLE indexing.indexing_jobs;
            DROP TABLE jobs.jobs;
            DROP TABLE identity.legacy_user_links;
            DROP TABLE localization.localization_resources;
            DROP TABLE messaging.message_templates;
            DROP TABLE messaging.messages;
            DROP TABLE notifications.notification_categories;
            DROP TABLE notifications.notification_deliveries;
            DROP TABLE platform.notification_outbox;
            DROP TABLE notifications.notification_preferences;
            DROP TABLE notifications.notification_schedules;
            DROP TABLE notifications.notification_templates;
            DROP TABLE notifications.notifications;
            DROP TABLE outbox.outbox_records;
            DROP TABLE notifications.push_registrations;
            DROP TABLE jobs.recurring_jobs;
            DROP TABLE reporting.report_definitions;
            DROP TABLE reporting.report_instances;
            DROP TABLE apigateway.scoped_api_key_rules;
            DROP TABLE config.secret_entries;
            DROP TABLE identity.sessions;
            DROP TABLE localization.tenant_localization_overrides;
            DROP TABLE terminology.tenant_terminology;
            DROP TABLE versioning.tenant_version_pins;
            DROP TABLE identity.user_auth_providers;
            DROP TABLE webhooks.webhook_configs;
            DROP TABLE auth.roles;
            DROP TABLE apigateway.api_keys;
            DROP SCHEMA IF EXISTS reporting;
            DROP SCHEMA IF EXISTS apigateway;
            DROP SCHEMA IF EXISTS versioning;
            DROP SCHEMA IF EXISTS audit;
            DROP SCHEMA IF EXISTS automation;
            DROP SCHEMA IF EXISTS platform;
            DROP SCHEMA IF EXISTS terminology;
            DROP SCHEMA IF EXISTS config;
            DROP SCHEMA IF EXISTS jobs;
            DROP SCHEMA IF EXISTS features;
            DROP SCHEMA IF EXISTS files;
            DROP SCHEMA IF EXISTS auth;
            DROP SCHEMA IF EXISTS notifications;
            DROP SCHEMA IF EXISTS webhooks;
            DROP SCHEMA IF EXISTS indexing;
            DROP SCHEMA IF EXISTS localization;
            DROP SCHEMA IF EXISTS messaging;
            DROP SCHEMA IF EXISTS outbox;
            """);
    }
}
